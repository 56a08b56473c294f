using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// <para type="synopsis">Restart guest OS in a virtual machine</para>
   /// <para type="description">The Restart-VMGuest cmdlet restarts the guest operating system of the specified virtual machines.
   /// </para>
   /// </summary>
   /// <example>
   /// <code>PS C:\> Restart-VMGuest -VM VM4588</code>
   /// <para>The command shows the restart of the guest OS of the VM. 
   /// </para>
   /// </example>
   [Cmdlet(VerbsLifecycle.Restart, "VMGuest",
       SupportsShouldProcess = true,
       ConfirmImpact = ConfirmImpact.Medium,
       DefaultParameterSetName = "Vm")]
   public class RestartVmGuest : VmGuestCmdletBase
   {
      public RestartVmGuest()
      {
         _opName = Resources.Strings.Core_RestartVmGuest_OperationName;
      }

      protected override TaskInterop ExecuteCmdlet(string vmUid)
      {
         // The client is picked from the connection part of vmUid, so each guest restart goes to
         // the server that VM came from.
         VIAutomation viCoreClient = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(Sdk.Types.V1.DistinguishedName.GetConnectionDn(vmUid));

         // The service result is written to the pipeline here instead of being returned.
         WriteObject(viCoreClient.VmGuestService.RestartVmGuest(vmUid));

         // Returning null hands back no task, since the result has already been written.
         return null;
      }
   }
}

/*
 * Defines the Shutdown-VMGuest cmdlet, which asks a VM's guest operating system to shut down, with
 * High confirm impact. For each VM uid, ExecuteCmdlet finds the client for that uid's connection,
 * calls the guest shutdown service, writes the returned guest object and returns no task.
 */
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Shutdown-VMGuest cmdlet sends a guest OS shutdown command to the
   /// virtual machine in the virtual infrastructure.
   /// </summary>
   [Cmdlet("Shutdown", "VMGuest", DefaultParameterSetName = "Vm",
      SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class ShutdownVmGuest : VmGuestCmdletBase
   {
      #region constructor
      
      public ShutdownVmGuest()
      {
         _opName = Strings.Core_ShutdownVmGuest_OperationName;
      }
      
      #endregion

      protected override TaskInterop ExecuteCmdlet(string vmUid)
      {
         // The connection is found from the distinguished name inside the VM uid, so each VM is
         // handled by the server it came from.
         VIAutomation connectedClient = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(vmUid));
         VMGuestInterop response = connectedClient.VmGuestService.ShutdownVmGuest(vmUid); 
         WriteObject(response);
         // It returns null because the result has already been written and no task object is
         // returned.
         return null;
      }
   }
}

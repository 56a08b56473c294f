/*
 * Dismounts tools from each VM that the guest cmdlet base passes in as a uid, after its
 * confirmation check, by calling the guest service of the client that owns that VM's connection.
 */
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsData.Dismount, "Tools")]
   public class DismountVmTools : VmGuestCmdletBase
   {
      public DismountVmTools()
      {
         _opName = Strings.Core_DismountVmTools_OperationName;
      }

      protected override TaskInterop ExecuteCmdlet(string vmUid)
      {
         // The connection id is derived from the VM uid, so each VM is handled by its own server's
         // client.
         VIAutomation client = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(
            DistinguishedName.GetConnectionDn(vmUid));

         client.VmGuestService.DismountVmTools(vmUid);

         // Returning null means the base class queues no task to wait on.
         return null;
      }

   }
}

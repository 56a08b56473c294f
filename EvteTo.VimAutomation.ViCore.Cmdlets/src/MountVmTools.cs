/*
 * Mounts the tools installer on one virtual machine. It finds the client from the connection part
 * of the VM's uid and calls that client's guest service. The returned task is null, so the
 * framework receives nothing to track.
 */
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   [Cmdlet(VerbsData.Mount, "Tools")]
   public class MountVMTools : VmGuestCmdletBase
   {
      public MountVMTools() 
      {
         _opName = Strings.Core_MountVmTools_OperationName;
      }

      protected override TaskInterop ExecuteCmdlet(string vmUid)
      {
         var client = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(DistinguishedName.GetConnectionDn(vmUid));
         client.VmGuestService.MountVmTools(vmUid);
         return null;
      }
   }
}

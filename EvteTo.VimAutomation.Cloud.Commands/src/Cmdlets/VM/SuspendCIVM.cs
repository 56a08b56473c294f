using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VM
{   
   /// <summary>
   /// <para type="synopsis">Suspends a running virtual machine.</para>
   /// 
   /// <para type="description">The Suspend-CIVM cmdlet suspends a running virtual machine.</para
   /// 
   /// <para><para type="important"><i>Required Permission: </i>Caller is
   /// expected to be able to power off VirtualMachine 
   /// (Check vCloud docs reference for specifics of each command). In SYS 
   /// org those permissions are available to all sysadmins. In normal organzations 
   /// this commandlet can determine if the user has sufficient permission 
   /// only by trying and therefore executing this commandlet may result 
   /// in unhandled exception from the server if the user does not have the
   /// necessary permissions.</i></para></para>
   /// 
   /// <para type="description">This cmdlet automatically synchronizes local VM data with updated information from the vCloud Director server. By default, the cmdlet performs a full synchronization of its internal state with the vCloud Director server but this operation could be slow. If synchronization speed is crucial, you could omit this full synchronization by setting the CIServers setting FullDataSync to false. Execute Get-Help CIServer -Detailed and see the EXAMPLES section for further examples and information.</para>
   /// 
   /// </remarks>
   /// <example>
   ///    <code>$vm = Get-CIVM -Name MyVM01</code>
   ///    <para>The first command gets the object that represents the virtual machine named MyVM01's object and stores it in the $VM variable.</para>
   ///    <code>Suspend-CIVM -VM $VM</code>
   ///    <para>The second command suspends the virtual machine represented by the object referenced in the $VM variable.</para>
   /// </example>
   /// <example>
   ///    <code>Get-CIVM -Name MyVM001 | Suspend-CIVM</code>
   ///    <para>This command suspends the specific virtual machine.</para>
   /// </example>
   [OutputType(new[] { typeof(CIVM) })]
   [Cmdlet(VerbsLifecycle.Suspend, "CIVM",
           SupportsShouldProcess = true,
           ConfirmImpact = ConfirmImpact.High)]
   public class SuspendCIVM : VMOperationBaseCmdlet
   {
      // Suspends the VM through the VM service.
      protected override VMOperation GetOperation(CIClient client)
      {
         return vm =>
            {
               return client.VMService.SuspendVM(vm);
            };
      }
   }
}

using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VApp
{   
   /// <summary>
   /// <para type="synopsis">Suspends running vApps.</para>
   /// 
   /// <para type="description">The Suspend-CIVApp cmdlet suspends vApps that are running.</para>
   ///
   /// <para><para type="important"><i>Required Permission: </i>Caller is
   /// expected to be able to power off VirtualMachines in the vApp. (Check 
   /// vCloud docs reference for specifics of each command). In SYS org  
   /// those permissions are available to all sysadmins. In normal organzations 
   /// this commandlet can determine if the user has sufficient permission 
   /// only by trying and therefore executing this commandlet may result 
   /// in unhandled exception from the server if the user does not have the
   /// necessary permissions.</i></para></para>
   /// 
   /// <para type="description">This cmdlet automatically synchronizes local VM data with updated information from the vCloud Director server. By default, the cmdlet performs a full synchronization of its internal state with the vCloud Director server but this operation could be slow. If synchronization speed is crucial, you could omit this full synchronization by setting the CIServers setting FullDataSync to false. Execute Get-Help CIServer -Detailed and see the EXAMPLES section for further examples and information.</para>
   /// 
   /// </remarks>
   /// <example>
   ///    <code>$vApp = Get-CIVApp -Name MyvApp01</code>
   ///    <para>The first command gets the object that represents the vApp named MyvApp01 and stores it in the $vApp variable.</para>
   ///    <code>Suspend-CIVApp -VApp $vApp</code>
   ///    <para>The second command suspends the vApp represented by the object referenced in the $vApp variable.</para>
   /// </example>
   /// <example>
   ///    <code>Get-CIVApp MyvApp01 | Suspend-CIVApp</code>
   ///    <para>This command suspends the specific vApp.</para>
   /// </example>
   [Cmdlet(VerbsLifecycle.Suspend, "CIVApp",
           SupportsShouldProcess = true, 
           ConfirmImpact = ConfirmImpact.High)]
   [OutputType(new[] { typeof(CIVApp) })]
   public class SuspendCIVApp : VAppOperationBaseCmdlet
   {
      // Suspends the vApp; the task returned is collected by the base class.
      protected override VAppOperation GetOperation(CIClient client)
      {
         return vapp =>
            {
               return client.VAppService.SuspendVapp(vapp);
            };
      }
   }
}

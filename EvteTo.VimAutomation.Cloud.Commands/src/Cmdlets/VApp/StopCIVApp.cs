using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Types.V1;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets.VApp
{   
   /// <summary>
   /// <para type="synopsis">Stops the specified vApp.</para>
   /// 
   /// <para type="description">The Stop-CIVApp cmdlet stops the specified vApp.</para>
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
   ///    <code>Stop-CIVApp -VApp $vApp</code>
   ///    <para>The second command stops the vApp represented by the object referenced in the $vApp variable.</para>
   /// </example>
   /// <example>
   ///    <code>Get-CIVApp MyvApp01 | Stop-CIVApp</code>
   ///    <para>This command stop the specific vApp.</para>
   /// </example>
   [Cmdlet(VerbsLifecycle.Stop, "CIVApp",
           SupportsShouldProcess = true,
           ConfirmImpact = ConfirmImpact.High)]
   [OutputType(new[] { typeof(CIVApp) })]
   public class StopCIVApp : VAppOperationBaseCmdlet
   {
      // Powers off the vApp through the vApp service.
      protected override VAppOperation GetOperation(CIClient client)
      {
         return vapp =>
            {
               return client.VAppService.StopVapp(vapp);
            };
      }
   }

   /// <summary>
   /// <para type="synopsis">Shuts down the guest operating system of the specified vApps.</para>
   /// 
   /// <para type="description">The Stop-CIVAppGuest cmdlet shuts down the guest operating system for the
   /// specified vApps.</para>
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
   ///    <code>Stop-CIVAppGuest -VApp $vApp</code>
   ///    <para>The second command uses the Stop-CIVAppGuest cmdlet to shut down the guest operating system of the vApp represented by the object referenced in the $vApp variable.</para>
   /// </example>
   /// <example>
   ///    <code>Get-CIVApp MyvApp01 | Stop-CIVAppGuest</code>
   ///    <para>This command uses the Stop-CIVAppGuest cmdlet to shut down the guest operating system for the specific vApp.</para>
   /// </example>
   /// 
   [Cmdlet(VerbsLifecycle.Stop, "CIVAppGuest", 
           SupportsShouldProcess = true, 
           ConfirmImpact = ConfirmImpact.High)]
   [OutputType(new[] { typeof(CIVApp) })]
   public class StopCIVAppGuest : VAppOperationBaseCmdlet
   {
      // Asks the guest operating systems to shut down instead of cutting power.
      protected override VAppOperation GetOperation(CIClient client)
      {
         return vapp =>
            {
               return client.VAppService.StopVappGuest(vapp);
            };
      }
   }
}

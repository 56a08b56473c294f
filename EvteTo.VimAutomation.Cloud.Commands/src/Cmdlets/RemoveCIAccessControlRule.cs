using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Cloud.Commands.Resources;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <remarks>
   ///    <para type="important"><i>
   ///       System administrator rights are required to run this commandlet.
   ///    </i></para>
   /// </remarks>
   /// <summary>
   /// Removes the specified capability access control rule from the vCloud infrastructure.
   /// </summary>
   /// <example>
   ///    <code>Get-CIOrgCapabilityAccessControlRule -Org MyOrg | where { $_.Capability -match 'Catalog'} | Remove-CIAccessControlRule</code>
   ///    <para>Remove all Catalog capability-related entries for an organization.</para>
   /// </example>
   /// <example>
   ///    <code>Get-CIOrgCapabilityAccessControlRule -Org MyOrg | where { $_.Capability -match 'Catalog' -and $_.User.Name -eq 'User1' } | Remove-CIAccessControlRule</code>
   ///    <para>Removes the Catalog capability-related entries for a user named User1.</para>
   /// </example>
   /// <example>
   ///    <code>$org= Get-Org(INTERNAL) 
   /// Get-CIAccessControlRule -Entity $org -Everyone | Remove-CIAccessControlRule 
   /// Get-CIAccessControlRule -Entity $org | where { $_.Capability -match 'Internetwork' -or $_.Capability -match 'External' } Remove-CIAccessControlRule</code>
   ///    <para>Removes the default settings for the INTERNAL organization.</para>
   /// </example>
   [Cmdlet(VerbsCommon.Remove, "CIAccessControlRule", 
           SupportsShouldProcess = true, 
           ConfirmImpact = ConfirmImpact.High)]
   public class RemoveCIAccessControlRule : CIBaseCmdlet
   {
      [Parameter(Mandatory = true,
                 Position = 0,
                 ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public CIAccessControlRule[] AccessControlRule { get; set; }

      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
                                                           out string parameterName,
                                                           out bool isServerParameterObnOnly)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(AccessControlRule);
         parameterName = "AccessControlRule";
         // False here, unlike the other commands, because rules are given only as objects and not
         // by name.
         isServerParameterObnOnly = false;
      }

      protected override List<TaskInterop> DoWork(CIClient client,
                                                 List<VIObjectCoreInterop> moList)
      {                 
         // Returns null: removal is synchronous and writes no objects.
         foreach (CIAccessControlRuleInterop accessControlRule in moList)
         {
            var entity = accessControlRule.Entity;
            var user = accessControlRule.User;

            // A rule whose user is an Org applies to everyone in that organisation, so a different
            // prompt is shown.
            string message = user is Org ?
               string.Format(Strings.Cloud_RemoveAccessControlRule_DoWork_ShouldProcessMessage_EveryonInOrg, entity.Name) :
               string.Format(Strings.Cloud_RemoveAccessControlRule_DoWork_ShouldProcessMessage_SingleUser, entity.Name, user.Name);

            // The prompt target is the server name, not the rule, so every confirmation names the
            // same server.
            if (ShouldProcess(client.ConnectivityService.ServerName, message))
            {
               try
               {
                  // Remove the rule
                  client.AccessControlService.RemoveAccessControlRule(accessControlRule);
               }
               catch (CIException ex)
               {
                  // NOTE: exceptions derived from CIException are considered unhandled
                  // exception from the server and the forms required special processing.                  
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
               }
            }
         }

         return null;
      }
   }
}

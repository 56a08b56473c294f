/*
 * Changes the access level of piped access control rules to the value of AccessLevel. The rules
 * are handed to the base cmdlet, which calls DoWork with a client. For each rule, DoWork asks for
 * confirmation with a message for either a whole organization or a single user, applies the change
 * and writes the updated rule.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using V1Interop = EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    [Cmdlet(VerbsCommon.Set, "CIAccessControlRule", ConfirmImpact = ConfirmImpact.High,
      SupportsShouldProcess = true)]
    [OutputType(typeof(CIAccessControlRule))]
    public class SetCIAccessControlRule : CIBaseCmdlet
    {
        /// <summary>
        /// Only Read, ReadWrite and FullControl are accepted, case-insensitively.
        /// </summary>
        [Parameter(Mandatory = true, Position = 0)]
        [ValidateSet("Read", "ReadWrite", "FullControl", IgnoreCase = true)]
        public AccessLevel AccessLevel { get; set; }

        [Parameter(Mandatory = true, ValueFromPipeline = true)]
        [ValidateNotNullOrEmpty]
        public CIAccessControlRule[] AccessControlRule { get; set; }

        protected override void GetMoListFromCmdletParameter(
          out IList<VIObjectCoreInterop> moList,
          out string parameterName,
          out bool isServerParameterObnOnly)
        {
            // The rules go to the base class as core objects under the AccessControlRule parameter
            // name.
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(AccessControlRule);
            parameterName = "AccessControlRule";
            isServerParameterObnOnly = false;
        }

        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            foreach (VIObjectCoreInterop item in moList)
            {
                V1Interop.CIAccessControlRuleInterop ciRule = (V1Interop.CIAccessControlRuleInterop)item;

                AccessControlledEntity entity = ciRule.Entity;
                CIObject user = ciRule.User;

                // When the rule's subject is an Org, the message describes everyone in it;
                // otherwise it names the single user. Both messages show the entity, the current
                // level and the new level.
                string shouldProcessMessage = user is Org ?
                  String.Format(Strings.Cloud_SetAccessControlRule_DoWork_ShouldProcessMessage_EveryonInOrg,
                    entity.Name, ciRule.AccessLevel, AccessLevel)
                  : String.Format(Strings.Cloud_SetAccessControlRule_DoWork_ShouldProcessMessage_SingleUser,
                    entity.Name, ciRule.AccessLevel, AccessLevel, user.Name);

                // The server name is the confirmation target. A declined confirmation skips the
                // rule without output.
                if (ShouldProcess(client.ConnectivityService.ServerName, shouldProcessMessage))
                {
                    try
                    {
                        V1Interop.CIAccessControlRuleInterop resultRule =
                          client.AccessControlService.SetAccessControlRule(ciRule, this.AccessLevel);

                        // A null result means nothing is written for that rule.
                        if (resultRule != null)
                        {
                            WriteObject(resultRule);
                        }
                    }
                    catch (EvteTo.VimAutomation.Cloud.Types.V1.CIException ex)
                    {
                        // A CIException is reported through the error service, and the remaining
                        // rules are still processed.
                        EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.
                          ProcessError(ex);
                    }
                }
            }

            // Null is returned because no tasks are handed back to the base class.
            return null;
        }
    }
}

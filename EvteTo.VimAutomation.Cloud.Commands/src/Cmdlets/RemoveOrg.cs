/*
 * Deletes one or more organizations. Each organization is confirmed on its own, and the Force
 * switch is passed to the organization service. The Org array becomes a list of core objects
 * reported under the parameter name "Org", with the server parameter flagged as name-only. DoWork
 * goes through that list for a client. CIServerException failures go to the core error service,
 * and the loop continues with the next organization. DoWork returns null, so this cmdlet hands
 * back no tasks.
 */
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System.Collections.Generic;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    [Cmdlet(VerbsCommon.Remove, "Org", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    public class RemoveOrg : CIBaseCmdlet
    {
        #region parameters

        /// <summary>
        /// Mandatory parameter for the org object.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
        [ObnArgumentTransformation(typeof(Org))]
        [ViParameter(Mandatory = true)]
        public Org[] Org { get; set; }

        /// <summary>
        /// Parameter indicating that the cmdlet should perform the operation. 
        /// </summary>
        [Parameter]
        public SwitchParameter Force { get; set; }

        /// <summary>
        /// Parameter for vCloud server.
        /// </summary>
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        [Parameter]
        public CIServer[] Server { get; set; }

        #endregion

        /// <summary>
        /// This method is used when the moList is parsed from a cmdlet parameter. 
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // The parameter name passed out here must match the Org property so that the list can
            // be tied back to its parameter.
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org);
            parameterName = "Org";
            isServerParameterObnOnly = true;
        }

        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            foreach(var mo in moList) 
            {
                // Items are cast to OrgInterop, so any other type throws InvalidCastException.
                var org = (OrgInterop)mo;

                // The target text is "Organization " followed by the name, and the action comes
                // from the localized resource strings.
                if (ShouldProcess("Organization " + org.Name, Strings.Core_RemoveOrg_DoWork_RemovingOrganization))
                {
                    try
                    {
                        // Force is passed as given, and the removal's result is not kept.
                        client.OrganizationService.RemoveOrg(org, Force);
                    }
                    catch (CIServerException vimException)
                    {
                        // Only CIServerException is handled here. Any other exception leaves the
                        // loop and skips the organizations after it.
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
                    }
                }
            }

            // Returning null means no removal task is reported, even when organizations were
            // removed.
            return null;
        }
    }
}

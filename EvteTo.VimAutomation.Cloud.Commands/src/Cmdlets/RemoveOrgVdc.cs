/*
 * Deletes one or more organization VDCs and returns the removal tasks. The OrgVdc array becomes a
 * list of core objects reported under the parameter name "OrgVdc", with the server parameter
 * flagged as name-only. DoWork checks once per client that the user is a system administrator,
 * then asks for confirmation on each VDC. Each confirmed VDC adds the task that the VDC service
 * returns. A failure on one VDC is reported as a non-terminating error and leaves no task.
 * RunAsync feeds ShouldRunAsync.
 */
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System;
using System.Collections.Generic;
using System.Management.Automation;

namespace  EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    [Cmdlet(VerbsCommon.Remove, "OrgVdc", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
    public class RemoveOrgVdc : CIBaseCmdlet
    {
        #region parameters

        /// <summary>
        /// Mandatory parameter for the OrgVdc object.
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = true, Position = 0)]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(OrgVdc))]
        [ViParameter(Mandatory = true)]
        public OrgVdc[] OrgVdc { get; set; }

        /// <summary>
        /// Parameter for EvteTo vCloud connection server.
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        public CIServer[] Server { get; set; }

        /// <summary>
        /// Async call, this call cannot be awaited
        /// </summary>
        [Parameter]
        public SwitchParameter RunAsync { get; set; }

        #endregion

        protected override bool ShouldRunAsync
        {
            get
            {
                // Gives true only when -RunAsync is present on the command line.
                return (bool)RunAsync;
            }
        }

        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgVdc);
            parameterName = "OrgVdc";
            isServerParameterObnOnly = true;
        }

        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            // The list passes through NullToDefault before it is downcast to OrgVdcInterop, so the
            // loop works on typed VDC objects.
            var orgVdcIOList = CommonUtil.DowncastList<VIObjectCoreInterop, OrgVdcInterop>(CommonUtil.NullToDefault(moList));
            // The administrator check runs once before the loop, ahead of every confirmation
            // prompt. If it fails, none of this client's VDCs are processed.
            client.ConnectivityService.AssertUserIsSysAdmin(Strings.Core_RemoveOrgVdc_ActionMessage);
            var returnList = new List<TaskInterop>();
            foreach (var orgVdcInterop in orgVdcIOList)
            {
                // The target is the localized target format filled with the VDC name, and the
                // action message is the same one used for the administrator check.
                if (ShouldProcess(string.Format(Strings.Core_RemoveOrgVdc_Target, orgVdcInterop.Name), Strings.Core_RemoveOrgVdc_ActionMessage))
                {
                    // The task is declared outside the try. Each catch ends with continue, so the
                    // Add below is reached only when the service call succeeded.
                    TaskInterop task;
                    try
                    {
                        task = client.OrganizationVdcService.RemoveOrgVdc(orgVdcInterop);
                    }
                    catch (VimException handledVimException)
                    {
                        MessageHelper.WriteNonTerminatingError(handledVimException);
                        continue;
                    }
                    catch (Exception unhandledException)
                    {
                        // Errors other than VimException carry the client's connection id, so the
                        // report can be tied to a server.
                        MessageHelper.WriteNonTerminatingError(unhandledException, client.ConnectionId);
                        continue;
                    }
                    
                    returnList.Add(task);
                }
            }
            // Holds one task per confirmed VDC that was removed without error. For example, four
            // VDCs with one declined and one failing give two tasks.
            return returnList;
        }
    }
}

/*
 * Creates a new organization on one cloud server and writes the created object to the pipeline.
 * Name, full name and the optional description go straight to the client's organization service
 * after a confirmation check. DoWork returns null, so the result is written out directly and no
 * task list is handed back. The parameter check before processing rejects the call when no server
 * is given and several default connections exist, so the new organization never lands on an
 * ambiguous server.
 */
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using AdminOrg = EvteTo.VimAutomation.Cloud.Interop.V1.AdminOrgInterop;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10;
using System.Collections.Generic;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    [Cmdlet(VerbsCommon.New, "Org", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.Low)]
    [OutputType(typeof(Org), typeof(AdminOrg))]
    public class NewOrg : CIBaseCmdlet
    {
        #region parameters

        /// <summary>
        /// Mandatory parameter for Organization name.
        /// </summary>
        [Parameter(ValueFromPipeline = false, Mandatory=true)]
        [ValidateNotNullOrEmpty]
        public string Name { get; set; }

        /// <summary>
        /// Mandatory parameter for Organization full name.
        /// </summary>
        [Parameter(ValueFromPipeline = false, Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string FullName { get; set; }

        /// <summary>
        /// Organization description
        /// </summary>
        [Parameter(ValueFromPipeline = false)]
        public string Description { get; set; }

        /// <summary>
        /// Paramter for vCloud server.
        /// </summary>
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        [Parameter(ValueFromPipeline = true)]
        public CIServer Server { get; set; }

        #endregion

        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {

            // The confirmation target is the connected server's name, and the message names the
            // new organization. Under -WhatIf, ShouldProcess returns false and nothing is created.
            if (ShouldProcess(client.ConnectivityService.ServerName, string.Format(Strings.Core_NewOrg_DoWork_ShouldProcessMessage, Name)))
            {
                var orgInterop = client.OrganizationService.NewOrg(Name, FullName, Description);
                // A null result from the service writes nothing and raises no error.
                if (orgInterop != null)
                {
                    WriteObject(orgInterop);
                }
            }

            return null;
        }

        protected override void TryValidateParameterList_OnBeginProcessing()
        {
            // An explicit Server, or a single default connection, passes this check. For example,
            // two default connections and no Server throw an invalid-argument error that names the
            // Server parameter.
            if (Server == null && TryGetDefaultConnectionList().Count > 1) 
            {
                throw ExceptionHelper.NewInvalidArgument("Core_NewOrg_TryValidateParameterList_OnBeginProcessing_SingleServerExpected", "Server");
            }
        }
    }
}

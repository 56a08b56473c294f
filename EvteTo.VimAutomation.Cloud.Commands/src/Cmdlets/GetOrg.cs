using EvteTo.VimAutomation.Cloud.Interop.V1;
using AdminOrg = EvteTo.VimAutomation.Cloud.Interop.V1.AdminOrgInterop;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System;
using System.Management.Automation;
using System.Collections;
using System.Collections.Generic;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// The Get-Org Cmdlet retrieves one or more Cloud Organizations.
    /// Use it without any parameters to get all the Cloud organizations.
    /// </summary>
    /// <since version="v1.0.0.1-beta"/>
    /// <example>
    ///   <code>PS C:\> Get-Org</code>
    ///   <remarks>Gets all vCloud Organizations for all connections in the session.</remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-Org -Name "Org1","Org2"</code>
    ///    <remarks>
    ///      Gets vCloud Organizations with names 'Org1', 'Org2' for all connections in the session.
    ///      Wildcards are supported.
    ///      </remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-Org -Id "urn:vcloud:org:9cb291b0-a111-44bc-b8c8-f0aa852e3e24","urn:vcloud:org:aef525f5-e43b-46e7-926d-2220776521ba"</code>
    ///    <remarks>Gets vCloud Organizations with specified ids for all connections in the session.</remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-Org -Name "Org1","Org2" -Server $connection1,$connection2</code>
    ///    <remarks>Gets the vCloud Organizations with names 'Org1' and 'Org2' for connections $connection1 and $connection2.</remarks>
    /// </example>
    [Cmdlet(VerbsCommon.Get, "Org", DefaultParameterSetName = DefaultParamSet)]
    [OutputType(typeof(Org))]
    [OutputType(typeof(AdminOrg))]
    public class GetOrg : CIBaseCmdlet, ParallelConnectionExecutor
    {
        #region Parameter Sets

        /// <summary>ParameterSet2: Get by Id</summary>
        private const string GetByIdParamSet = "GetById";
        /// <summary>ParameterSet1: Get</summary>
        private const string DefaultParamSet = "Default";

        #endregion

        /// <summary>Names of organizations to retrieve.</summary>
        private string[] _name;
        /// <summary>Ids of organizations to retrieve.</summary>
        private string[] _id;
        /// <summary>
        /// Connections to query; when this is empty the base cmdlet decides which connections are
        /// used.
        /// </summary>
        private CIServer[] _server;

        /// <summary>
        /// Runs the query against one connection. moList is not used, since organizations take only
        /// name or id filters.
        /// </summary>
        public class GetOrgWorker : CICmdletWorker
        {
            /// <summary>Represents the used parameter set for the cmdlet.</summary>
            private readonly string _parameterSetName;
            /// <summary>Ids of organizations to retrieve.</summary>
            private readonly string[] _id;
            /// <summary>Names of organizations to retrieve.</summary>
            private readonly string[] _name;

            public GetOrgWorker(string parameterSetName
                , ThreadSafeList sink, string connectionId
                , List<CIObjectCoreInterop> moList
                , string[] name, string[] id)
                : base(sink, connectionId, moList)
            {
                _parameterSetName = parameterSetName;
                _id = id;
                _name = name;
            }

            /// <summary>
            /// The switch has no default branch. With an unknown parameter set, orgs stays null and
            /// the foreach throws.
            /// </summary>
            protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
            {
                IEnumerable<OrgInterop> orgs = null;

                switch (_parameterSetName)
                {
                    case GetOrg.DefaultParamSet:
                        // _name may be null when Get-Org is run without arguments; the service
                        // receives it as given.
                        orgs = Client.OrganizationService.GetCloudOrganization(_name);
                        break;
                    case GetOrg.GetByIdParamSet:
                        // Ids use a separate service method rather than an overload of the name
                        // lookup.
                        orgs = Client.OrganizationService.GetCloudOrganizationById(_id);
                        break;
                }

                foreach (var org in orgs)
                {
                    WriteOutput(org);
                }

                return null;
            }
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        /// <summary>Ids of organizations to retrieve.</summary>
        [Parameter(ParameterSetName = GetByIdParamSet, Mandatory = true)]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>Names of organizations to retrieve.</summary>
        [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
        public string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [Parameter]
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        public CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// Gets the filtered vCloud organizations.
        /// </summary>
        /// <param name="client">vCloud client</param>
        /// <param name="moList">Expanded list of the specified parameter.</param>
        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            throw new NotImplementedException("The cmdlet logic is implemented in GetOrgWorker class");
        }

        /// <summary>
        /// Reports ids and names that matched no organization on any connection, after all workers
        /// finish.
        /// </summary>
        protected override void EndProcessingErrorHandled()
        {
            _outputHelper.ReportErrorIfNotFound(Id, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(Name, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Name"));
            base.EndProcessingErrorHandled();
        }

        /// <summary>
        /// No moList override exists for this cmdlet, so the downcast list passed here comes only
        /// from the base cmdlet's defaults.
        /// </summary>
        public CmdletWorker CreateWorker(ThreadSafeList outputSink,
            string connectionId,
            List<VIObjectCoreInterop> moList)
        {
            return new GetOrgWorker(ParameterSetName, outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), _name, _id);
        }
    }
}

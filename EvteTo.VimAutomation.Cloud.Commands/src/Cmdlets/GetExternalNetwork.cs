using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Views;
using ProviderVdc = EvteTo.VimAutomation.Cloud.Types.V1.ProviderVdc;
using ExternalNetwork = EvteTo.VimAutomation.Cloud.Types.V1.ExternalNetwork;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// The Get-ExternalNetwork cmdlet retrieves one or more vCloud External Networks.
    /// Use it without any parameters to get all available external networks.
    /// </summary>
    /// <since version="v1.0.0.1-beta"/>
    /// 
    /// <example>
    ///   <code>PS C:\> Get-ExternalNetwork</code>
    ///   <remarks>Gets all available vCloud External Networks for all connections in the session.</remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-ExternalNetwork -Name "ExternalNetworkName1","ExternalNetworkName2"</code>
    ///    <remarks>
    ///      Gets all available vCloud External Networks with names "ExternalNetworkName1" and "ExternalNetworkName2" for all connections in the session.
    ///      Wildcards are supported.
    ///      </remarks>
    /// </example>
    /// 
    /// <example>
    ///    <code>PS C:\> Get-ExternalNetwork -Id "urn:vcloud:network:b4e6fc99-042e-4e16-9ec6-f861d1a024a8","urn:vcloud:network:ae78ec24-e0e4-4a06-9f20-e3429b1595ff"</code>
    ///    <remarks>Gets all available vCloud External Networks with specified ids for all connections in the session.</remarks>
    /// </example>
    /// 
    /// <summary>Gets available external networks.</summary>
    [Cmdlet(VerbsCommon.Get, "ExternalNetwork", DefaultParameterSetName = DefaultParamSet)]
    [OutputType(typeof(ExternalNetwork))]
    public class GetExternalNetwork : CIBaseCmdlet, ParallelConnectionExecutor
    {
        #region Parameter Sets

        /// <summary>ParameterSet2: Get by Id</summary>
        private const string GetByIdParamSet = "GetById";
        /// <summary>ParameterSet1: Get</summary>
        private const string DefaultParamSet = "Default";

        #endregion

        /// <summary>Names of external networks to retrieve.</summary>
        private string[] _name;
        /// <summary>Ids of external the networks to retrieve.</summary>
        private string[] _id;
        /// <summary>ProviderVdc of the external networks to retrieve.</summary>
        private ProviderVdc[] _providerVdc;
        /// <summary>VLan ids of the external networks to retrieve.</summary>
        private string[] _vlanId;
        /// <summary>
        /// Connections to query; when this is empty the base cmdlet decides which connections are
        /// used.
        /// </summary>
        private CIServer[] _server;

        /// <summary>
        /// Runs the query against one connection; one worker is created per connection so servers
        /// are queried in parallel.
        /// </summary>
        public class GetExternalNetworkWorker : CICmdletWorker
        {
            /// <summary>Ids of external the networks to retrieve.</summary>
            private readonly string[] _id;
            /// <summary>VLanIds of the external networks to retrieve.</summary>
            private readonly string[] _vlanId;
            /// <summary>Represents the used parameter set for the cmdlet.</summary>
            private readonly string _parameterSet;
            /// <summary>Names of external networks to retrieve.</summary>
            private readonly string[] _name;
            /// <summary>ProviderVdcs of the external networks to retrieve.</summary>
            private readonly ProviderVdc[] _providerVdc;

            /// <summary>
            /// moList holds the provider VDCs resolved for this worker's connection, already
            /// downcast from the cmdlet's list.
            /// </summary>
            public GetExternalNetworkWorker(string parameterSet
                , ThreadSafeList outputSink
                , string connectionId
                , List<CIObjectCoreInterop> moList
                , string[] name
                , string[] id
                , string[] vlanId
                ) :
                base(outputSink, connectionId, moList)
            {
                _parameterSet = parameterSet;
                _name = name;
                _id = id;
                _vlanId = vlanId;

                // The worker's provider VDCs come only from moList, never from the cmdlet
                // property, so each connection filters by its own objects. With no ProviderVdc
                // given, the filter stays null.
                if (!CommonUtil.IsEmpty(moList))
                {
                    var providerVdcs = CommonUtil.DowncastList<CIObjectCoreInterop, ProviderVdcInterop>(moList);
                    _providerVdc = providerVdcs.ToArray();
                }
            }

            /// <summary>
            /// The switch has no default branch. With a parameter set other than the two here,
            /// externalNetworks stays null and the foreach throws.
            /// </summary>
            protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
            {
                IEnumerable<ExternalNetworkInterop> externalNetworks = null;
                switch (_parameterSet)
                {
                    case GetExternalNetwork.DefaultParamSet:
                        // Name, VLAN and provider VDC are passed together; any of them may be null
                        // when the user left it out.
                        externalNetworks = Client.ExternalNetworkService.GetCloudExternalNetwork(_name, _vlanId, _providerVdc);
                        break;
                    case GetExternalNetwork.GetByIdParamSet:
                        externalNetworks = Client.ExternalNetworkService.GetCloudExternalNetwork(_id);
                        break;
                }

                foreach (var externalNetworkInterop in externalNetworks)
                {
                    // Writes through the worker's base, which hands output to the shared
                    // thread-safe sink rather than the pipeline directly.
                    WriteOutput(externalNetworkInterop);
                }

                // No tasks are produced; a read-only query has nothing to wait on.
                return null;
            }
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>Names of external networks to retrieve.</summary>
        [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>VLanIds of the external networks to retrieve.</summary>
        [Parameter(ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] VlanId
        {
            get { return _vlanId; }
            set { _vlanId = value; }
        }

        /// <summary>ProviderVdcs of the external networks to retrieve.</summary>
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ObnArgumentTransformation(typeof(ProviderVdc), Critical = true)]
        public ProviderVdc[] ProviderVdc
        {
            get { return _providerVdc; }
            set { _providerVdc = value; }
        }

        [Parameter]
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        public CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// Tells the base cmdlet which objects to resolve per connection. moList stays null when no
        /// ProviderVdc was given, so only the Server parameter or the default connections decide
        /// where the query runs.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            List<VIObjectCoreInterop> moListFromParams = new List<VIObjectCoreInterop>();

            moList = null;
            // Named for error reporting even when ProviderVdc is empty.
            parameterName = "ProviderVdc";
            if (!CommonUtil.IsEmpty(ProviderVdc))
            {
                moListFromParams.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(ProviderVdc));
            }

            if (moListFromParams.Count > 0)
            {
                moList = moListFromParams.ToArray();
            }

            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Gets the available external networks by the specified filter --Name/Id.
        /// </summary>
        /// <param name="client">vCloud client</param>
        /// <param name="moList">Expanded list of the specified parameter.</param>
        protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
        {
            // The parallel path always goes through CreateWorker, so this overload must not be
            // reached.
            throw new NotImplementedException("The cmdlet logic is implemented in GetExternalNetworkWorker class");
        }

        /// <summary>
        /// Runs after all workers finish, so names or ids matched on no server can be reported
        /// once. Each call is made for both Id and Name, and only the one bound by the chosen
        /// parameter set holds values.
        /// </summary>
        protected override void EndProcessingErrorHandled()
        {
            _outputHelper.ReportErrorIfNotFound(Id, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(Name, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Name"));
            base.EndProcessingErrorHandled();
        }

        public CmdletWorker CreateWorker(ThreadSafeList outputSink,
            string connectionId,
            List<VIObjectCoreInterop> moList)
        {
            // ParameterSetName is read here on the cmdlet thread and passed in, so the worker does
            // not touch cmdlet state. ProviderVdc is not passed; it reaches the worker through
            // moList.
            return new GetExternalNetworkWorker(ParameterSetName, outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(moList), _name, _id, _vlanId);
        }
    }
}

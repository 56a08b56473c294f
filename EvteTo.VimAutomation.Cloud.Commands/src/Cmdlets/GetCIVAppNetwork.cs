using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// The Get-CIVAppNetwork cmdlet gets organization vApp networks.
    /// </summary>
    ///  <example>
    ///     <code>
    ///     C:\PS> Search-Cloud -QueryType VAppNetwork -Name networkName | Get-CIVAppNetwork
    ///     Name                              ParentNetwork                                     Org
    ///     ----                              -------------                                     ---
    ///     12345_private_Standard portgroup 12345 Org Network 1                                12345 Org
    ///     </code>
    ///     <para> 
    ///     In this example, the discovered vApp network is retrieved.
    ///     Dependent on the discovery service, a match may also be found in currently
    ///     unloaded vApps. In such case the vApp will be loaded automatically and its
    ///     network will be retrieved.
    ///     </para>
    /// </example>
    /// <example>
    ///     <code>
    ///     C:\PS> $ciSession | Get-CIVAppNetwork | Select *
    ///     Owner               : Client.Trusted
    ///     Link                : {internal}
    ///     Description         : Sample VApp Network
    ///     ConnectionType      : Direct
    ///     VirtualCenterServer : VC Server
    ///     Datacenter          : Datacenter
    ///     Id                  : bec203e5-17eb-41eb-97a7-62e3b4126b13
    ///     </code>
    ///     <para>
    ///     In this example, all vApp organization networks visible to the $ciSession.User are retrieved.
    ///     </para>
    /// </example>
    /// <example>
    ///     <code>
    ///     C:\PS> Get-CIVAppNetwork -ParentOrgNetwork ((Get-CIVAppNetwork -Name networkName).ParentNetwork)
    ///     </code>
    ///     <para>
    ///     In this example, vApp organization networks are retrieved by their ParentNetwork.
    ///     </para>
    /// </example>
    [Cmdlet(VerbsCommon.Get, "CIVAppNetwork", DefaultParameterSetName = DefaultParamSet)]
    [OutputType(typeof(CIVAppNetwork))]
    public class GetCIVAppNetwork : CIBaseCmdlet, ParallelConnectionExecutor
    {
        /// <summary>
        /// Parameter set names are also matched by the worker's switch, so renaming one here
        /// changes which service overload runs.
        /// </summary>
        private const string GetByIdParamSet = "GetById";
        private const string DefaultParamSet = "Default";
        private const string GetByVappParamSet = "GetByVapp";
        private const string GetByParentOrgNetworkParamSet = "GetByParentOrgNetwork";

        private string[] _name;
        private string[] _id;
        private CIVAppNetworkConnectionType[] _connectionType;

        /// <summary>
        /// The id of the resource to search.
        /// </summary>
        [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Id
        {
            get { return this._id; }

            set { this._id = value; }
        }

        /// <summary>
        /// Name of the resource to get.
        /// </summary>
        [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
        [Parameter(Position = 0, ParameterSetName = GetByVappParamSet)]
        [Parameter(Position = 0, ParameterSetName = GetByParentOrgNetworkParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Name
        {
            get { return this._name; }

            set { this._name = value; }
        }


        /// <summary>
        /// Connection type.
        /// </summary>
        [Alias("Type")]
        [Parameter(ParameterSetName = GetByVappParamSet)]
        [Parameter(ParameterSetName = DefaultParamSet)]
        [Parameter(ParameterSetName = GetByParentOrgNetworkParamSet)]
        [ValidateNotNullOrEmpty]
        public CIVAppNetworkConnectionType[] ConnectionType
        {
            get { return this._connectionType; }

            set { this._connectionType = value; }
        }


        /// <summary>
        /// Vapps to be queried for network.
        /// </summary>
        [ObnArgumentTransformation(typeof(CIVApp), Critical = true)]
        [Parameter(ValueFromPipeline = true, Mandatory = true, ParameterSetName = GetByVappParamSet)]
        [ValidateNotNullOrEmpty]
        public CIVApp[] VApp { get; set; }

        /// <summary>
        /// Associated organization network for the network parameter.
        /// </summary>
        [ObnArgumentTransformation(typeof(OrgNetwork))]
        [Parameter(ValueFromPipeline = true, Mandatory = true, ParameterSetName = GetByParentOrgNetworkParamSet)]
        [ValidateNotNullOrEmpty]
        [ViParameter(Mandatory = true)]
        public OrgNetwork[] ParentOrgNetwork { get; set; }

        /// <summary>
        /// Servers used for processing the request.
        /// </summary>
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        [Parameter]
        public CIServer[] Server { get; set; }

        /// <summary>
        /// Gets the cmdlet parameters for this cmdlet.
        /// </summary>
        /// <param name="moList">The List of the Managed object.</param>
        /// <param name="parameterName">name of the parameter.</param>
        /// <param name="isServerParameterObnOnly"> session flag</param>
        protected override void GetMoListFromCmdletParameter(
            out IList<VIObjectCoreInterop> moList,
            out string parameterName,
            out bool isServerParameterObnOnly)
        {
            // VApp and ParentOrgNetwork belong to different parameter sets, so in practice only
            // one of them adds objects.
            var moListOut = new List<VIObjectCoreInterop>();
            moList = null;

            List<string> parameterNameCollection = new List<string>();

            if (!VApp.IsEmpty())
            {
                parameterNameCollection.Add("VApp");
                moListOut.AddRange(VApp.ConvertToVersion<VIObjectCoreInterop>());
            }
            if (!ParentOrgNetwork.IsEmpty())
            {
                parameterNameCollection.Add("ParentOrgNetwork");
                moListOut.AddRange(ParentOrgNetwork.ConvertToVersion<VIObjectCoreInterop>());
            }
            // An empty list becomes null, so the base class can tell "no objects" from "some
            // objects".
            if (moListOut.Count > 0)
            {
                moList = moListOut.ToArray();
            }
            parameterName = String.Join(",", parameterNameCollection.ToArray());
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// Does the work for the cmdlet.
        /// </summary>
        /// <returns>True if the task has been initiated successfully, false otherwise.</returns>
        /// <param name="client">client to use</param>
        /// <param name="moList">List of the Managed object</param>
        protected override List<TaskInterop> DoWork(CIClient client, System.Collections.Generic.List<VIObjectCoreInterop> moList)
        {
            throw new NotImplementedException("The cmdlet logic is implemented in GetCIVAppNetworkWorker class");
        }

        /// <summary>
        /// Runs after all workers finish, so it can report Ids or Names that matched nothing on any
        /// server.
        /// </summary>
        protected override void EndProcessingErrorHandled()
        {
            _outputHelper.ReportErrorIfNotFound(Id,
                 typeof(VIObject).GetProperty("Id"));

            _outputHelper.ReportErrorIfNotFound(Name,
                 typeof(VIObject).GetProperty("Name"));

            base.EndProcessingErrorHandled();
        }

        public CmdletWorker CreateWorker(ThreadSafeList outputSink,
                                          string connectionId,
                                          List<VIObjectCoreInterop> moList)
        {
            return new GetCIVAppNetworkWorker(
                ParameterSetName,
                outputSink,
                connectionId,
                moList.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(),
                _name,
                _id,
                _connectionType);
        }

        /// <summary>
        /// Runs on one connection with the objects assigned to it and writes results to the shared
        /// output sink.
        /// </summary>
        public class GetCIVAppNetworkWorker : CICmdletWorker
        {
            readonly string _parameterSetName;
            readonly string[] _name;
            readonly string[] _id;
            CIVAppNetworkConnectionType[] _connectionType;
            readonly List<CIVAppInterop> _vapp = new List<CIVAppInterop>();
            readonly List<OrgNetworkInterop> _orgNetwork = new List<OrgNetworkInterop>();

            public GetCIVAppNetworkWorker(string parameterSetName,
                                                ThreadSafeList outputSink,
                                                string connectionId,
                                                IList<CIObjectCoreInterop> moList,
                                                string[] name,
                                                string[] id,
                                                CIVAppNetworkConnectionType[] connectionType )
                : base( outputSink, connectionId, moList)
            {
                this._parameterSetName = parameterSetName;
                this._name = name;
                this._id = id;
                this._connectionType = connectionType;
                // Sorts the objects by runtime type into vApps and org networks; objects of any
                // other type are dropped.
                if (!moList.IsEmpty())
                {
                    foreach (var item in moList)
                    {
                        if (item is CIVAppInterop)
                        {
                            _vapp.Add(item as CIVAppInterop);
                        }
                        else if (item is OrgNetworkInterop)
                        {
                            _orgNetwork.Add(item as OrgNetworkInterop);
                        }
                    }
                }
            }

            protected override System.Collections.Generic.List<TaskInterop> DoWork(System.Collections.Generic.List<CIObjectCoreInterop> moList)
            {
                IEnumerable<CIVAppNetworkInterop> vAppNetworks = null;
                // An unknown set name leaves vAppNetworks null, and the foreach below then throws.
                switch (_parameterSetName)
                {
                    case GetCIVAppNetwork.DefaultParamSet:
                        // The explicit null cast picks the vApp overload, which means "no vApp
                        // filter".
                        vAppNetworks = Client.VAppNetworkService.GetVAppNetwork((CIVAppInterop[])null, _name, _connectionType);
                        break;
                    case GetCIVAppNetwork.GetByIdParamSet:
                        vAppNetworks = Client.VAppNetworkService.GetVAppNetwork(_id);
                        break;
                    case GetCIVAppNetwork.GetByParentOrgNetworkParamSet:
                        // Relies on the constructor's type split; these lists are not taken from
                        // this method's moList argument.
                        vAppNetworks = Client.VAppNetworkService.GetVAppNetwork(_orgNetwork.ToArray(), _name, _connectionType);
                        break;
                    case GetCIVAppNetwork.GetByVappParamSet:
                        vAppNetworks = Client.VAppNetworkService.GetVAppNetwork(_vapp.ToArray(), _name, _connectionType);
                        break;
                }

                foreach (var item in vAppNetworks)
                {
                    WriteOutput(item);
                }
                return null;
            }
        }


        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        /// <summary>
        /// Checked per record, because ParentOrgNetwork can arrive through the pipeline.
        /// </summary>
        protected override bool TryValidateParameterListEx_OnProcessRecord()
        {
            if (!ConnectionType.IsEmpty())
            {
                // Stays true only if every listed type is Isolated; a single other type allows a
                // parent network.
                Boolean isIsolated = true;
                foreach (var type in ConnectionType)
                {
                    if (type != CIVAppNetworkConnectionType.Isolated)
                    {
                        isIsolated = false;
                    }
                }
                // An all-Isolated filter cannot be combined with parent org networks. Example:
                // -ConnectionType Isolated with -ParentOrgNetwork $n terminates, while
                // Isolated,Direct does not.
                if (isIsolated && !ParentOrgNetwork.IsEmpty())
                {
                   throw ExceptionHelper.MakeDistributedTerminatingError(
                        new CIException(
                            "Cloud_GetCIVAppNetwork_TryValidateParameterList_OnProcessRecord_IsolatedWithParentNetwork",
                            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                            Strings.Cloud_GetCIVAppNetwork_TryValidateParameterList_OnProcessRecord_IsolatedWithParentNetwork,
                            VimExceptionSeverity.Application,
                            null,
                            null,
                            null,
                            null)
                        );
                }
            }
            return true;
        }
    }
}

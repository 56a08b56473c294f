/*
 * Defines a PowerShell cmdlet that lists cloud vApps, either by Id or by name combined with org,
 * org network, org VDC, owner and status filters. GetMoListFromCmdletParameter merges the
 * object-valued filters into one managed-object list. For a given connection, CreateWorker hands
 * that list to a GetCIVAppWorker, along with the active parameter set name and the plain Id, Name
 * and Status values. The worker sorts the list back into typed arrays in its constructor. Its
 * DoWork then runs one VAppService query chosen by the parameter set and writes each vApp out.
 * EndProcessingErrorHandled reports requested Ids or Names that matched nothing, then hands over
 * to the base class.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// The Get-CIVApp cmdlet returns a collection of Cloud vApp objects that you 
    /// can retrieve based on Name, Owner, Organization and other properties of 
    /// the Cloud vApp object.
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "CIVApp", DefaultParameterSetName = DefaultParamSet, ConfirmImpact=ConfirmImpact.None)]
    [OutputType(new []{ typeof(CIVApp) })]
    public class GetCIVApp : 
       CIBaseCmdlet, 
       BaseCmdlet.ParallelConnectionExecutor
    {
        // These strings are both the parameter set names declared on the parameters and the case
        // labels in the worker's switch, so one constant keeps the two in step.
        private const string GetByIdParamSet = "GetById";
        private const string DefaultParamSet = "Default";

        private string[] _name;
        // Positional at 0 in the Default set, so the first unnamed argument binds here; these
        // names are also checked for misses at the end of processing.
        [Parameter(Position = 0, ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string[] _id;
        // Mandatory only in the GetById set, so supplying Id selects that set and rules out every
        // Default-set filter.
        [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private CIServer[] _server;
        [Parameter]
        [ObnArgumentTransformation(typeof(CIServer), Critical = true)]
        [ValidateNotNullOrEmpty]
        public CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        private Org[] _org;
        // Org, OrgNetwork, OrgVdc and Owner all accept pipeline input in the Default set.
        // Whichever are bound reach the worker only through the merged managed-object list, not as
        // separate arguments.
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ObnArgumentTransformation(typeof(Org), Critical = true)]
        [ValidateNotNullOrEmpty]
        public Org[] Org
        {
            get { return _org; }
            set { _org = value; }
        }

        private OrgNetwork[] _orgNetwork;
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ObnArgumentTransformation(typeof(OrgNetwork), Critical = true)]
        [ValidateNotNullOrEmpty]
        public OrgNetwork[] OrgNetwork
        {
            get { return _orgNetwork; }
            set { _orgNetwork = value; }
        }

        private OrgVdc[] _orgVdc;
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ObnArgumentTransformation(typeof(OrgVdc), Critical = true)]
        [ValidateNotNullOrEmpty]
        public OrgVdc[] OrgVdc
        {
            get { return _orgVdc; }
            set { _orgVdc = value; }
        }

        private CIUser[] _owner;
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        [ObnArgumentTransformation(typeof(CIUser), Critical = true)]
        [ValidateNotNullOrEmpty]
        public CIUser[] Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        private CIVAppStatus[] _status;
        // Status is not pipeline-bound and skips the managed-object list; CreateWorker passes it
        // to the worker as a plain array.
        [Parameter(ParameterSetName = DefaultParamSet)]
        [ValidateNotNullOrEmpty]
        public CIVAppStatus[] Status
        {
            get { return _status; }
            set { _status = value; }
        }

        protected override List<TaskInterop> DoWork(
           CIClient client,
           List<VIObjectCoreInterop> moList)
        {
            // Always throws; the query runs in GetCIVAppWorker.DoWork, and that worker is built
            // through CreateWorker.
            throw new NotImplementedException(
                "The cmdlet logic is implemented in GetCIVAppWorker class");
        }

        protected override void GetMoListFromCmdletParameter(
                              out IList<VIObjectCoreInterop> moList,
                              out string parameterName,
                              out bool isServerParameterObnOnly)
        {
            // Concatenates the bound object filters into one untyped list and records which
            // parameters supplied it. For example, with Org and Owner bound, the list holds the
            // orgs followed by the owners, and parameterName becomes "Org,Owner".
            var vappMoList = new List<VIObjectCoreInterop>();
            var parametersUsed = new List<string>();
            moList = null;
            if (!CommonUtil.IsEmpty(Org))
            {
                parametersUsed.Add("Org");
                vappMoList.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org));
            }
            if (!CommonUtil.IsEmpty(OrgNetwork))
            {
                parametersUsed.Add("OrgNetwork");
                vappMoList.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(
                                                                OrgNetwork));
            }
            if (!CommonUtil.IsEmpty(OrgVdc))
            {
                parametersUsed.Add("OrgVdc");
                vappMoList.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(OrgVdc));
            }

            if (!CommonUtil.IsEmpty(Owner))
            {
                parametersUsed.Add("Owner");
                vappMoList.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Owner));
            }

            // moList stays null rather than becoming an empty array when no object filter was
            // bound.
            if (vappMoList.Count > 0)
            {
                moList = vappMoList.ToArray();
            }

            parameterName = string.Join(",", parametersUsed.ToArray());
            isServerParameterObnOnly = false;
        }

        protected override void EndProcessingErrorHandled()
        {
            // Reports each requested Id and Name that matched nothing, compared on the VIObject Id
            // and Name properties, before the base end step runs. In either parameter set one of
            // these two arrays is unbound.
            _outputHelper.ReportErrorIfNotFound(Id, typeof(VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(Name, typeof(VIObject).GetProperty("Name"));
            base.EndProcessingErrorHandled();
        }

        public BaseCmdlet.CmdletWorker CreateWorker(
                               ThreadSafeList outputSink,
                               string connectionId,
                               List<VIObjectCoreInterop> moList)
        {
            // Downcasts the merged list to CIObjectCoreInterop and passes ParameterSetName so the
            // worker can choose between the Id query and the filtered query. Id, Name and Status
            // travel as separate arrays.
            return new GetCIVAppWorker(ParameterSetName, outputSink, connectionId, 
                        CommonUtil.DowncastList<VIObjectCoreInterop, CIObjectCoreInterop>(
                                                moList), Id, Name, Status);
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        // Runs the vApp query for one connection, using values captured from the cmdlet at
        // construction; all fields are readonly afterwards.
        public class GetCIVAppWorker : Util.CICmdletWorker
        {
            private readonly string[] _name;
            private readonly CIVAppStatus[] _status;
            private readonly string _parameterSetName;
            private readonly string[] _id;
            private readonly OrgInterop[] _org;
            private readonly OrgNetworkInterop[] _orgNetwork;
            private readonly OrgVdcInterop[] _orgVdc;
            private readonly CIUserInterop[] _owner;

            public GetCIVAppWorker(
                string parameterSetName,
                ThreadSafeList outputSink,
                string connectionId,
                IList<CIObjectCoreInterop> moList,
                string[] id,
                string[] name,
                CIVAppStatus[] status)
            : base(outputSink, connectionId, moList)
            {
                _parameterSetName = parameterSetName;
                _id = id;
                _name = name;
                _status = status;
                var orgs = new List<OrgInterop>();
                var orgNetworks = new List<OrgNetworkInterop>();
                var orgVdcs = new List<OrgVdcInterop>();
                var owners = new List<CIUserInterop>();
                // Splits the merged list back into typed arrays. The first matching type test
                // wins, so the OrgNetworkInterop check runs before OrgInterop, and any element
                // matching none of the four types is dropped.
                if (!CommonUtil.IsEmpty(moList))
                {
                    foreach (var element in moList)
                    {
                        if (element is OrgNetworkInterop)
                        {
                            orgNetworks.Add(element as OrgNetworkInterop);
                        }
                        else if (element is OrgInterop)
                        {
                            orgs.Add(element as OrgInterop);
                        }
                        else if (element is OrgVdcInterop)
                        {
                            orgVdcs.Add(element as OrgVdcInterop);
                        }
                        else if (element is CIUserInterop)
                        {
                            owners.Add(element as CIUserInterop);
                        }
                    }
                }

                // Each array is empty rather than null when no element of that type was given; an
                // Org-only call, for instance, yields empty network, VDC and owner arrays.
                _org = orgs.ToArray();
                _orgNetwork = orgNetworks.ToArray();
                _orgVdc = orgVdcs.ToArray();
                _owner = owners.ToArray();
            }

            protected override List<TaskInterop> DoWork(List<CIObjectCoreInterop> moList)
            {
                IEnumerable<CIVAppInterop> vApps = null;
                // The Default set sends every filter to a single service call. GetById sends only
                // the Ids, and the typed arrays built in the constructor go unused.
                switch (_parameterSetName)
                {
                    case GetCIVApp.DefaultParamSet:
                        vApps = Client.VAppService.GetCloudVApp(
                            _name, _org, _orgNetwork, _orgVdc, _owner, _status);
                        break;
                    case GetCIVApp.GetByIdParamSet:
                        vApps = Client.VAppService.GetCloudVApp(_id);
                        break;
                    default:
                        break;
                }
                // Each returned vApp is written out in enumeration order, and the method returns
                // null instead of a task list.
                foreach (var vApp in vApps)
                {
                    WriteOutput(vApp);
                }
                return null;
            }
        }
    }
}

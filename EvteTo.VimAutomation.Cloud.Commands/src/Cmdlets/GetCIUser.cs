/*
 * Implements the Get-CIUser cmdlet, which returns cloud users either by Id or by Name, optionally
 * filtered by organization and by role. GetMoListFromCmdletParameter merges the bound Org and Role
 * objects into one managed-object list. For each connection, CreateWorker hands that list, the
 * parameter set name, the names and the ids to a GetCIUserWorker. The worker's constructor sorts
 * the list back into organizations and roles by runtime type, and its DoWork calls the user
 * service and writes each user it yields. At the end, EndProcessingErrorHandled passes the
 * requested Id and Name values to the output helper's not-found reporting.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using TypesV1 = EvteTo.VimAutomation.Cloud.Types.V1;
using InteropV1 = EvteTo.VimAutomation.Cloud.Interop.V1;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    [Cmdlet(VerbsCommon.Get, "CIUser", DefaultParameterSetName = DefaultParamSet)]
    [OutputType(typeof(TypesV1.CIUser))]
    public class GetCIUser : CIBaseCmdlet, BaseCmdlet.ParallelConnectionExecutor
    {
        /// <summary>
        /// The worker's DoWork compares ParameterSetName against these constants to choose the
        /// GetUser overload.
        /// </summary>
        private const string GetByIdParamSet = "GetById";
        private const string DefaultParamSet = "Default";

        private TypesV1.CIRole[] _role;
        private string[] _id;
        private string[] _name;
        private TypesV1.Org[] _org;
        private TypesV1.CIServer[] _server;

        /// <summary>
        /// Id is the only parameter of the GetById set, so it cannot be combined with Name, Org or
        /// Role.
        /// </summary>
        [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet), 
            ValidateNotNullOrEmpty]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        [Parameter(Position = 0, ParameterSetName = DefaultParamSet), 
            ValidateNotNullOrEmpty]
        public string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Both Org and Role take pipeline input in the Default set, and PowerShell's type-based
        /// binding decides which of the two a piped object fills.
        /// </summary>
        [ObnArgumentTransformation(typeof(TypesV1.Org), Critical = true)]
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet), 
            ValidateNotNullOrEmpty]
        public TypesV1.Org[] Org
        {
            get { return _org; }
            set { _org = value; }
        }


        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(TypesV1.CIRole), Critical = true)]
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet)]
        public TypesV1.CIRole[] Role
        {
            get { return _role; }
            set { _role = value; }
        }

        [ObnArgumentTransformation(typeof(TypesV1.CIServer), Critical = true)]
        [Parameter]
        public TypesV1.CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // Org objects are added before Role objects, so one Org and two roles give a moList of
            // [org, role1, role2] and a parameterName of "Org,CIRole". With neither supplied,
            // moList stays null and parameterName is empty.
            var moListFromParams = new List<VIObjectCoreInterop>();
            moList = null;
            var moNames = new List<string>();

            if (!CommonUtil.IsEmpty(Org))
            {
                moNames.Add("Org");
                moListFromParams.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Org));
            }
            
            if (!CommonUtil.IsEmpty(Role))
            {
                moNames.Add("CIRole");
                moListFromParams.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(Role));

            }
            parameterName = string.Join(",", moNames.ToArray());
            if (moListFromParams.Count != 0)
            {
                moList = moListFromParams.ToArray();
            }
            isServerParameterObnOnly = false;
        }


        /// <summary>
        /// This is invoked once per connection; the list is downcast to CIObjectCoreInterop here,
        /// and the worker splits it by type again.
        /// </summary>
        public BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, 
            string connectionId, List<VIObjectCoreInterop> moList)
        {
            return new GetCIUserWorker(ParameterSetName, outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, InteropV1.CIObjectCoreInterop>(moList), _name, _id);
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        protected override List<TaskInterop> DoWork(InteropV1.CIClient client, List<VIObjectCoreInterop> moList)
        {
            // This throws if reached, because the lookup runs in GetCIUserWorker.DoWork instead.
            throw new NotImplementedException("The cmdlet logic is implemented in GetProviderVdcWorker class");
        }

        protected override void EndProcessingErrorHandled()
        {
            // Each requested Id and Name goes to the output helper's not-found reporting, keyed by
            // the VIObject Id and Name properties, before base end processing runs.
            _outputHelper.ReportErrorIfNotFound(Id, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(Name, typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Name"));
            base.EndProcessingErrorHandled();
        }

        public class GetCIUserWorker : CICmdletWorker
        {
            /// <summary>
            /// These lists start empty and stay empty when no Org or Role was supplied, so GetUser
            /// then receives empty arrays rather than null.
            /// </summary>
            private readonly List<TypesV1.CIRole> _role = new List<TypesV1.CIRole>();
            private readonly List<TypesV1.Org> _organization = new List<TypesV1.Org>();
            private readonly string _parameterSetName;
            private readonly string[] _id;
            private readonly string[] _name;

            public GetCIUserWorker(string parameterSetName, ThreadSafeList sink, string connectionId, List<InteropV1.CIObjectCoreInterop> moList, string[] name, string[] id) : base(sink, connectionId, moList)
            {
                _parameterSetName = parameterSetName;
                _id = id;
                _name = name;
                if (!CommonUtil.IsEmpty(moList))
                {
                    // Each entry is routed to organizations or roles by testing its runtime type
                    // through object. An entry that is neither type is silently skipped.
                    foreach (InteropV1.CIObjectCoreInterop moRef in moList)
                    {
                        if ((object)moRef is TypesV1.Org)
                        {
                            _organization.Add((object)moRef as TypesV1.Org);
                        }
                        else if ((object)moRef is TypesV1.CIRole)
                        {
                            _role.Add((object)moRef as TypesV1.CIRole);
                        }
                    }
                }
            }

            protected override List<TaskInterop> DoWork(List<InteropV1.CIObjectCoreInterop> moList)
            {
                IEnumerable<InteropV1.CIUserInterop> enumerable = null;
                // Default passes the names plus the collected organizations and roles as filters,
                // while GetById ignores those and looks up by ids only.
                switch (_parameterSetName)
                {
                    case DefaultParamSet:
                        enumerable = Client.UserService.GetUser(_name, _organization.ToArray(), _role.ToArray());
                        break;

                    case GetByIdParamSet:
                        enumerable = Client.UserService.GetUser(_id);
                        break;
                }
                foreach (InteropV1.CIUserInterop ciUserInterop in enumerable)
                {
                    WriteOutput(ciUserInterop);
                }
                // Users are written as they are enumerated, so no tasks are returned.
                return null;
            }
        }
    }
}

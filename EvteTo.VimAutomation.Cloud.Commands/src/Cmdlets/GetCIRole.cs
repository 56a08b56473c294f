/*
 * Implements the Get-CIRole cmdlet, which returns cloud roles either by Id or by Name, optionally
 * filtered to the roles of given users. Parameter binding fills the cmdlet's fields, and
 * GetMoListFromCmdletParameter turns any User objects into the managed-object list. For each
 * connection, CreateWorker then builds a GetCIRoleWorker that carries the parameter set name,
 * names, ids and that list. The worker's DoWork queries the role service and writes each role it
 * gets back. At the end, EndProcessingErrorHandled passes the requested Id and Name values to the
 * output helper's not-found reporting.
 */
using System;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using InteropV1 = EvteTo.VimAutomation.Cloud.Interop.V1;
using TypesV1 = EvteTo.VimAutomation.Cloud.Types.V1;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    using System.Collections.Generic;
    using System.Management.Automation;
    using EvteTo.VimAutomation.Cloud.Commands.Util;
    using EvteTo.VimAutomation.Sdk.Interop.V1;
    using EvteTo.VimAutomation.Sdk.Interop.V1.Task;

    [Cmdlet(VerbsCommon.Get, "CIRole", DefaultParameterSetName = DefaultParamSet)]
    [OutputType(typeof(TypesV1.CIRole))]
    public class GetCIRole : CIBaseCmdlet, BaseCmdlet.ParallelConnectionExecutor
    {
        /// <summary>
        /// These are the parameter set names, and the worker compares ParameterSetName against
        /// these same constants to pick which GetRole overload to call.
        /// </summary>
        private const string GetByIdParamSet = "GetById";
        private const string DefaultParamSet = "Default";
        private string[] _id;
        private string[] _name;
        private TypesV1.CIServer[] _server;
        private TypesV1.CIUser[] _user;

        #region Parameters

        /// <summary>
        /// Id is the only member of the GetById set, so supplying Id rules out Name and User.
        /// </summary>
        [Parameter(Mandatory = true, ParameterSetName = GetByIdParamSet)]
        [ValidateNotNullOrEmpty]
        public string[] Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Position 0 lets names be passed without the parameter name, and when it is omitted the
        /// null field goes to GetRole unchanged.
        /// </summary>
        [Parameter(Position = 0, ParameterSetName = DefaultParamSet), ValidateNotNullOrEmpty]
        public string[] Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Users from the pipeline are not handed to the worker directly; they travel through the
        /// managed-object list built in GetMoListFromCmdletParameter.
        /// </summary>
        [ObnArgumentTransformation(typeof(TypesV1.CIUser), Critical = true)]
        [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParamSet), ValidateNotNullOrEmpty]
        public TypesV1.CIUser[] User
        {
            get { return _user; }
            set { _user = value; }
        }

        [ObnArgumentTransformation(typeof(TypesV1.CIServer), Critical = true)]
        [Parameter]
        public TypesV1.CIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        /// <summary>
        /// This is called once per connection, and moList is downcast to the cloud interop type
        /// before the worker gets it; the worker reads the users back out of that list.
        /// </summary>
        public BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList
            outputSink, string connectionId, List<VIObjectCoreInterop> moList)
        {
            return new GetCIRoleWorker(ParameterSetName,
                outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop,
                    InteropV1.CIObjectCoreInterop>(moList), _name, _id);
        }

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        protected override List<TaskInterop> DoWork(InteropV1.CIClient client,
            List<VIObjectCoreInterop> moList)
        {
            // This throws if it is ever reached, because the role query runs in
            // GetCIRoleWorker.DoWork and not through this client-based path.
            throw new NotImplementedException("The cmdlet logic is " +
                "implemented in GetProviderVdcWorker class");
        }

        protected override void EndProcessingErrorHandled()
        {
            // The requested Id and Name values go to the output helper's not-found reporting, each
            // identified by the matching VIObject property, before the base end-of-processing
            // runs.
            _outputHelper.ReportErrorIfNotFound(Id,
                typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Id"));
            _outputHelper.ReportErrorIfNotFound(Name,
                typeof(EvteTo.VimAutomation.Sdk.Types.V1.VIObject).GetProperty("Name"));
            base.EndProcessingErrorHandled();
        }

        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList,
            out string parameterName, out bool isServerParameterObnOnly)
        {
            // moList stays null unless at least one user was given, so with no User input the
            // caller gets null rather than an empty array, and parameterName is then the empty
            // string.
            var moListFromParams = new List<VIObjectCoreInterop>();
            moList = null;
            var moNames = new List<string>();

            if (!CommonUtil.IsEmpty(User))
            {
                moNames.Add("User");
                moListFromParams.AddRange(MoHelper.ConvertToVersion<VIObjectCoreInterop>(User));
            }
            parameterName = string.Join(",", moNames.ToArray());
            if (moListFromParams.Count != 0)
            {
                moList = moListFromParams.ToArray();
            }
            isServerParameterObnOnly = false;
        }

        public class GetCIRoleWorker : CICmdletWorker
        {
            private readonly string _parameterSetName;
            private readonly string[] _id;
            private readonly string[] _name;
            private readonly TypesV1.CIUser[] _user;

            public GetCIRoleWorker(string parameterSetName, ThreadSafeList sink, string connectionId,
                List<InteropV1.CIObjectCoreInterop> moList, string[] name, string[] id)
                : base(sink, connectionId, moList)
            {
                _parameterSetName = parameterSetName;
                _id = id;
                _name = name;
                // Users arrive only through moList, so when no users are bound or piped, _user
                // stays null and GetRole receives null as its user filter.
                if (!CommonUtil.IsEmpty(moList))
                {
                    var user = CommonUtil.DowncastList<InteropV1.CIObjectCoreInterop,
                        InteropV1.CIUserInterop>(moList);
                    _user = user.ToArray();
                }
            }

            protected override List<TaskInterop> DoWork(List<InteropV1.CIObjectCoreInterop> moList)
            {
                IEnumerable<InteropV1.CIRoleInterop> enumerable = null;
                // The lookup is chosen by parameter set: Default filters by names and users, while
                // GetById looks up by ids alone.
                switch (_parameterSetName)
                {
                    case DefaultParamSet:
                        enumerable = Client.RoleService.GetRole(_name, _user);
                        break;

                    case GetByIdParamSet:
                        enumerable = Client.RoleService.GetRole(_id);
                        break;
                }
                foreach (InteropV1.CIRoleInterop ciRoleInterop in enumerable)
                {
                    WriteOutput(ciRoleInterop);
                }
                // Results are written directly instead of being returned as tasks, which is why
                // null is returned.
                return null;
            }
        }
    }
}

/*
 * Implements the Get-Task cmdlet, which lists tasks either by ID or, optionally, filtered by
 * state. The cmdlet offers Server as its connection list, with every listed connection as the
 * default. It builds a GetTaskWorker for a given connection through CreateWorker, and that worker
 * fetches the connection's tasks from the task service and writes those that match. Requested IDs
 * go to an output tracker before processing, each traced task is recorded there as it is written,
 * and the tracker reports at the end.
 */
using System.Diagnostics;
using System.Management.Automation;
using System;
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
    [Cmdlet("Get", "Task", ConfirmImpact = ConfirmImpact.None, DefaultParameterSetName = DEFAULT_PARAM_SET)]
    public class GetTask : Sdk.Util10Ps.BaseCmdlet.BaseCmdlet, Sdk.Util10Ps.BaseCmdlet.ParallelConnectionExecutor {
        private const string BY_ID_PARAM_SET = "byId";
        private string[] _id;
        private Sdk.Types.V1.TaskState _status;
        /// <summary>
        /// Set by the Status setter so the worker can tell an explicitly passed state from the
        /// enum's default value.
        /// </summary>
        private bool _statusSpecified;
        private Sdk.Types.V1.VIConnection[] _server;
        /// <summary>
        /// Mandatory only in the byId parameter set, and may not be null or empty.
        /// </summary>
        [Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute(Mandatory = true)]
        [ValidateNotNullOrEmpty()]
        [Parameter(ValueFromPipeline = false, ParameterSetName = BY_ID_PARAM_SET)]
        public string[] Id {
            get => _id;
            set => _id = value;
        }
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true, ParameterSetName = DEFAULT_PARAM_SET)]
        public Sdk.Types.V1.TaskState Status {
            get => _status;
            set {
                _status = value;
                _statusSpecified = true;
            }
        }
        private const string DEFAULT_PARAM_SET = "default";
        [Parameter(ParameterSetName = DEFAULT_PARAM_SET)]
        [ValidateNotNullOrEmpty()]
        [Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute(new Type[] { typeof(Sdk.Types.V1.VIConnection) }, Critical = true)]
        [Parameter(ParameterSetName = BY_ID_PARAM_SET)]
        public Sdk.Types.V1.VIConnection[] Server {
            [DebuggerStepThrough()]
            get => _server;
            [DebuggerStepThrough()]
            set => _server = value;
        }
        /// <summary>
        /// Copies Server into a new list, or returns null when Server was not given.
        /// </summary>
        public override System.Collections.Generic.List<Sdk.Types.V1.VIConnection> ConnectionListFromParameter {
            get {
                if (Server != null) {
                    return new System.Collections.Generic.List<Sdk.Types.V1.VIConnection>(Server);
                } else {
                    return null;
                }
            }
        }
        private readonly Sdk.Util10Ps.BaseCmdlet.OutputLocatorTracker _outputLocatorTracker = new Sdk.Util10Ps.BaseCmdlet.OutputLocatorTracker();
        public GetTask() {
            _parameterBackupHelper.SetPropertySkipList("Status");
            _uidDispatchHelper.SimplifyIds = false;
        }
        protected override bool ShouldRunAsync => true;
        /// <summary>
        /// Offers every connection the connection service currently lists, copied into a new list.
        /// </summary>
        protected override System.Collections.Generic.List<Sdk.Types.V1.VIConnection> TryGetDefaultConnectionList() {
            return new System.Collections.Generic.List<Sdk.Types.V1.VIConnection>(Sdk.Interop.V1.CoreServiceFactory.CoreService.ConnectionService.ConnectionList);
        }
        protected override System.Collections.Generic.List<Sdk.Interop.V1.Task.TaskInterop> DoWork(Sdk.Types.V1.VIConnection connection, System.Collections.Generic.List<Sdk.Interop.V1.VIObjectCoreInterop> moList) {
            // Always throws, because the per-connection work goes through the worker built by
            // CreateWorker.
            throw new System.NotImplementedException("The cmdlet logic is implemented in GetTaskWorker class");
        }
        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, System.Collections.Generic.List<Sdk.Interop.V1.VIObjectCoreInterop> moList) {
            // Hands the worker the IDs, the status and whether a status was given; the worker
            // keeps connectionId so its queries are limited to that one connection.
            return new GetTaskWorker(outputSink, connectionId, moList, _status, _id, _statusSpecified);
        }
        public void WriteOutput(object obj) {
            // A TracedTask is recorded in the output tracker before only its inner Task object is
            // written; anything else is written unchanged.
            if (obj is Sdk.Interop.V1.Task.TracedTask) {
                var task = obj as Sdk.Interop.V1.Task.TracedTask;
                _outputLocatorTracker.TrackObject(task);
                WriteObject(task.Task);
            } else {
                WriteObject(obj);
            }
        }
        protected override void BeginProcessingErrorHandled() {
            base.BeginProcessingErrorHandled();
            // Requested IDs are registered before any task is processed, so they are already in
            // the tracker when WriteOutput records tasks.
            if (_id != null) {
                _outputLocatorTracker.AddRequestedLocators((System.Collections.Generic.IEnumerable<string>)_id);
            }
        }
        protected override void EndProcessingErrorHandled() {
            // Runs after all output has been written and tracked, and before base end processing.
            _outputLocatorTracker.ReportNotFoundLocators();
            base.EndProcessingErrorHandled();
        }
    }
    public class GetTaskWorker : Sdk.Util10Ps.BaseCmdlet.CmdletWorker {
        private readonly string[] _id;
        private readonly string _connectionId;
        private readonly Sdk.Types.V1.TaskState _status;
        private readonly bool _statusSpecified;
        public GetTaskWorker(Sdk.Util10.ThreadSafeList outputSink, string connectionId, System.Collections.Generic.List<Sdk.Interop.V1.VIObjectCoreInterop> moList, Sdk.Types.V1.TaskState status, string[] id, bool statusSpecified) : base(outputSink, connectionId, moList) {
            _id = id;
            _connectionId = connectionId;
            _status = status;
            _statusSpecified = statusSpecified;
        }
        protected override System.Collections.Generic.List<Sdk.Interop.V1.Task.TaskInterop> DoWork(System.Collections.Generic.List<Sdk.Interop.V1.VIObjectCoreInterop> moList) {
            System.Collections.Generic.IEnumerable<Sdk.Interop.V1.Task.TracedTask> tasks;
            // When IDs are given, every task returned for them on this connection is written and
            // Status plays no part; Id and Status belong to different parameter sets.
            if (!Sdk.Util10.CommonUtil.IsEmpty(_id)) {
                tasks = Sdk.Interop.V1.CoreServiceFactory.CoreService.TaskService.GetTasksByLocators(_id, new string[] { _connectionId });
                foreach (var task in tasks) {
                    WriteOutput(task);
                }
            } else {
                // Without IDs, null is passed as the locator list, and the returned tasks of this
                // connection are filtered here instead.
                tasks = Sdk.Interop.V1.CoreServiceFactory.CoreService.TaskService.GetTasksByLocators(null, new string[] { _connectionId });
                foreach (var task in tasks) {
                    // If Status was passed, only tasks whose State equals it are written; if not,
                    // _statusSpecified is false and every task passes.
                    if (!_statusSpecified || ((Sdk.Types.V1.Task)task.Task).State == _status) {
                        WriteOutput(task);
                    }
                }
            }
            // Tasks are only read and none are started, so nothing is returned.
            return null;
        }
    }
}

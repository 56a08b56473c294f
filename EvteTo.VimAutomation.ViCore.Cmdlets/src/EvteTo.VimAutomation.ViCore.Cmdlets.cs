/*
 * PowerShell cmdlets that start, stop or suspend hosts, cancel tasks, stop vApps, stop or suspend
 * VMs, suspend a VM guest and update VM tools. The host cmdlets turn their bound host objects into
 * interop objects in GetMoListFromCmdletParameter and act on a list of them in DoWork. Each DoWork
 * loops over its objects, asks ShouldProcess first, calls one service operation, keeps every
 * non-null task it gets back, and writes VimException failures as non-terminating errors so the
 * other objects still run. The VM and guest cmdlets mostly set _opName and expose switches, and
 * ShouldRunAsync overrides pass the RunAsync switch on to the base class.
 */
namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands {
    /// <summary>
    /// Powers on hosts. ConfirmImpact High equals PowerShell's default ConfirmPreference, so
    /// ShouldProcess prompts for each host unless the caller passes -Confirm:$false.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Start", "VMHost", SupportsShouldProcess = true, ConfirmImpact = System.Management.Automation.ConfirmImpact.High)]
    public class StartVMHost : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet {
        private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;
        private bool _runAsync;
        /// <summary>
        /// Starts as the shared DefaultVmHostValue array instead of null, so
        /// GetMoListFromCmdletParameter has an array to convert even when no host was bound.
        /// </summary>
        private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost[] _host = EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
        /// <summary>
        /// Default of 300 seconds, used when -TimeoutSeconds is not given; DoWork passes it to
        /// StartVmHost and the confirmation text shows it.
        /// </summary>
        private int _timeoutSeconds = 300;
        public StartVMHost() {
        }
        /// <summary>
        /// Hosts come by position 0 or from the pipeline, under the name VMHost or the alias Host,
        /// and each value goes through the ObnArgumentTransformation for the VMHost type before it
        /// is stored in _host.
        /// </summary>
        [EvteTo.VimAutomation.ViCore.Util10Ps.Provider.ProviderContextAttribute(SearchUp = true)]
        [EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.VmHostContextParameterAttribute]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute(Mandatory = true)]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute(new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost)})]
        [System.Management.Automation.AliasAttribute(new string[] { "Host"})]
        [System.Management.Automation.ParameterAttribute(Position=0, ValueFromPipeline=true)]
        public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost[] VMHost {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _host;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _host = value;
            }
        }
        /// <summary>
        /// PowerShell rejects 0, negative numbers and anything outside 1 to 2147483647 before the
        /// setter runs, so the timeout passed on is always at least one second.
        /// </summary>
        [System.Management.Automation.ValidateRangeAttribute((object)1, (object)2147483647)]
        [System.Management.Automation.ParameterAttribute]
        public int TimeoutSeconds {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _timeoutSeconds;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _timeoutSeconds = value;
            }
        }
        /// <summary>
        /// The Critical flag is passed to the ObnArgumentTransformation for server values; the
        /// result is kept in _server.
        /// </summary>
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute(new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer)}, Critical=true)]
        [System.Management.Automation.ParameterAttribute]
        public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _server;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _server = value;
            }
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter RunAsync {
            [System.Diagnostics.DebuggerHidden]
            get {
                return _runAsync;
            }
            [System.Diagnostics.DebuggerHidden]
            set {
                _runAsync = value;
            }
        }
        /// <summary>
        /// Reports the RunAsync switch to the base class as a plain bool.
        /// </summary>
        protected override bool ShouldRunAsync {
            get {
                return _runAsync;
            }
        }
        protected override System.Type[] AffectedObjectTypes {
            get {
                return new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost) };
            }
        }
        /// <summary>
        /// Converts each bound VMHost to a VMHostInterop with ConvertToVersion and copies the
        /// result into an array to fill moList. parameterName names the parameter the objects came
        /// from, and isServerParameterObnOnly is returned as true.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
            moList = EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop>(_host).ToArray();
            parameterName = "VMHost";
            isServerParameterObnOnly = true;
        }
        /// <summary>
        /// Runs once for each client it is given. It builds a fresh task list, loops over the hosts
        /// in moList and returns the tasks that were started; hosts that were declined or failed
        /// add nothing.
        /// </summary>
        protected override System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList) {
            System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> tasks = new System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>();
            // Read once before the loop because every host uses the same action text.
            string actionMessage = ResourceHelper.ResourceService.GetString("Core_StartVMHost_DoWork_ActionMessage");
            // DowncastList casts the generic interop list to VMHostInterop, so the loop can use
            // host members directly.
            foreach (EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop host in EvteTo.VimAutomation.Sdk.Util10.CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop>(moList)) {
                // The action text is the resource message plus the parameter summary, for example
                // "<message>: TimeoutSeconds: 300". A declined prompt or -WhatIf skips only this
                // host, and no error is written.
                if (!ShouldProcess(((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)host).Name, actionMessage + ": " + GetSpecifiedParameters())) {
                    continue;
                }
                try {
                    // The timeout goes with each start request. A null return means there is no
                    // task to track, so only non-null tasks go into the result.
                    EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop task = client.ComputeResourceService.StartVmHost(host, TimeoutSeconds);
                    if (task != null) {
                        tasks.Add(task);
                    }
                } catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex) {
                    _messageHelper.WriteNonTerminatingError(ex);
                }
            }
            return tasks;
        }
        /// <summary>
        /// Builds the parameter part of the confirmation text; with the default timeout it returns
        /// "TimeoutSeconds: 300".
        /// </summary>
        private string GetSpecifiedParameters() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("TimeoutSeconds: {0}", TimeoutSeconds);
            return builder.ToString();
        }
    }
    /// <summary>
    /// Cancels running tasks. It uses the Sdk BaseCmdlet and takes only Task objects, with no
    /// Server parameter.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Stop", "Task", ConfirmImpact = System.Management.Automation.ConfirmImpact.High, SupportsShouldProcess = true)]
    public class StopTask : EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.BaseCmdlet {
        /// <summary>
        /// Gives each task an unambiguous confirmation target of name then id; a task named
        /// Reconfigure with id Task-7 shows as "Reconfigure (Task-7)".
        /// </summary>
        private const string NAME_FORMAT = "{0} ({1})";
        private EvteTo.VimAutomation.Sdk.Types.V1.Task[] _tasks;
        public StopTask() {
        }
        /// <summary>
        /// ValidateNotNullOrEmpty rejects a null or empty task array at binding time, so _tasks
        /// holds at least one entry once set.
        /// </summary>
        [System.Management.Automation.ValidateNotNullOrEmptyAttribute]
        [System.Management.Automation.ParameterAttribute(Position=0, Mandatory=true, ValueFromPipeline=true)]
        public EvteTo.VimAutomation.Sdk.Types.V1.Task[] Task {
            get {
                return _tasks;
            }
            set {
                _tasks = value;
            }
        }
        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
            // ConvertToVersion is assigned to moList directly, with no ToArray step as in the host
            // cmdlets. isServerParameterObnOnly is false here.
            moList = EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(_tasks);
            parameterName = "Task";
            isServerParameterObnOnly = false;
        }
        /// <summary>
        /// Returns a new empty list and no default connection, so nothing is added beyond what
        /// comes from the tasks themselves.
        /// </summary>
        protected override System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection> TryGetDefaultConnectionList() {
            return new System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.VIConnection>();
        }
        /// <summary>
        /// Returns null and no task list, because the cancellations are done directly and there is
        /// nothing further to track.
        /// </summary>
        protected override System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop> DoWork(EvteTo.VimAutomation.Sdk.Types.V1.VIConnection client, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList) {
            // Each moList entry is cast to TaskInterop by the foreach; an entry of any other type
            // would throw InvalidCastException here, outside the try block.
            foreach (EvteTo.VimAutomation.Sdk.Interop.V1.Task.TaskInterop task in moList) {
                string target = string.Format(NAME_FORMAT, ((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)task).Name, ((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)task).Id);
                // Confirms one task at a time; a declined prompt skips that task without an error.
                if (!ShouldProcess(target, ResourceHelper.ResourceService.GetString("Core_StopTask_DoWork_ActionMessage"))) {
                    continue;
                }
                try {
                    // A task that cannot be cancelled is turned into a client-side VimException,
                    // with the task's Uid as the format argument. The catch below reports it as
                    // non-terminating, so the loop goes on to the next task.
                    if (!((EvteTo.VimAutomation.Sdk.Types.V1.Task)task).IsCancelable) {
                        throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Core_StopTask_DoWork_NonCancellableTask", EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, task, (System.Exception)null, typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException), ResourceHelper.ResourceService, (string)null, new object[] { ((EvteTo.VimAutomation.Sdk.Types.V1.VIObjectCore)task).Uid });
                    }
                    // Cancels through the static CoreServiceFactory task service and not through
                    // the client parameter.
                    EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.TaskService.CancelTask(task);
                } catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex) {
                    _messageHelper.WriteNonTerminatingError(ex);
                } catch (System.Exception ex) {
                    base.MessageHelper.WriteNonTerminatingError(ex, ((EvteTo.VimAutomation.Sdk.Types.V1.VIObjectCore)client).Uid);
                }
            }
            return null;
        }
    }
    /// <summary>
    /// Stops vApps. The vApp parameters come from VAppCmdletBase; this class adds only Force and
    /// the stop action.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Stop", "VApp", SupportsShouldProcess = true, ConfirmImpact = System.Management.Automation.ConfirmImpact.High)]
    public class StopVApp : EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.VAppCmdletBase {
        private bool _force;
        public StopVApp() {
            // _opName is the ShouldProcess action text shown for each vApp in DoWork.
            _opName = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_StopVApp_OperationName;
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter Force {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _force;
            }
            set {
                _force = value;
            }
        }
        protected override System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList) {
            // NullToDefault puts a default list in place of a null moList before the downcast, so
            // DowncastList and the foreach never get null.
            System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VAppInterop> vApps = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VAppInterop>(EvteTo.VimAutomation.Sdk.Util10.CommonUtil.NullToDefault<System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop>>(moList));
            System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> tasks = new System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>();
            foreach (EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VAppInterop vApp in vApps) {
                // A declined prompt for one vApp skips it and moves on to the next.
                if (!ShouldProcess(((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)vApp).Name, _opName)) {
                    continue;
                }
                try {
                    // Force and the base class's ShouldRunAsync value go with each stop request;
                    // only non-null tasks are kept.
                    EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop task = client.VappService.StopVApp(vApp, Force, ShouldRunAsync);
                    if (task != null) {
                        tasks.Add(task);
                    }
                } catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex) {
                    _messageHelper.WriteNonTerminatingError(ex);
                }
            }
            return tasks;
        }
    }
    /// <summary>
    /// Stops VMs. There is no DoWork here; the class supplies _opName, the Kill switch and
    /// ShouldRunAsync to VMTaskBaseCmdlet.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Stop", "VM", SupportsShouldProcess = true, ConfirmImpact = System.Management.Automation.ConfirmImpact.High)]
    public class StopVM : EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.VMTaskBaseCmdlet {
        private System.Management.Automation.SwitchParameter _kill;
        private bool _runAsync;
        /// <summary>
        /// Tells the base class that VirtualMachine is the affected object type.
        /// </summary>
        protected override System.Type[] AffectedObjectTypes {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine) };
            }
        }
        public StopVM() {
            // The operation name is read from resources when the cmdlet is built, so it is set
            // before any ShouldProcess call that uses it.
            _opName = ResourceHelper.ResourceService.GetString("Core_StopVm_Ctor_OperationName");
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter Kill {
            get {
                return _kill;
            }
            set {
                _kill = value;
            }
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter RunAsync {
            [System.Diagnostics.DebuggerHidden]
            get {
                return _runAsync;
            }
            [System.Diagnostics.DebuggerHidden]
            set {
                _runAsync = value;
            }
        }
        /// <summary>
        /// Gives VMTaskBaseCmdlet the RunAsync choice as a bool.
        /// </summary>
        protected override bool ShouldRunAsync {
            get {
                return _runAsync;
            }
        }
    }
    /// <summary>
    /// Shuts hosts down. It has the same structure as the start cmdlet, with Force in place of
    /// TimeoutSeconds.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Stop", "VMHost", SupportsShouldProcess = true, ConfirmImpact = System.Management.Automation.ConfirmImpact.High)]
    public class StopVMHost : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet {
        private bool _force;
        private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;
        private bool _runAsync;
        /// <summary>
        /// Starts as the shared default host array, so a host list is there to convert before any
        /// binding.
        /// </summary>
        private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost[] _host = EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
        public StopVMHost() {
        }
        /// <summary>
        /// Same binding as the other host cmdlets: position 0 or the pipeline, the Host alias, and
        /// transformation of each value to VMHost.
        /// </summary>
        [System.Management.Automation.AliasAttribute(new string[] { "Host"})]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute(new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost)})]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute(Mandatory = true)]
        [System.Management.Automation.ParameterAttribute(Position=0, ValueFromPipeline=true)]
        [EvteTo.VimAutomation.ViCore.Util10Ps.Provider.ProviderContextAttribute(SearchUp = true)]
        [EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.VmHostContextParameterAttribute]
        public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost[] VMHost {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _host;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _host = value;
            }
        }
        /// <summary>
        /// Passed to ShutdownVmHost for every host and also shown in the confirmation text, so the
        /// user sees the Force setting before confirming.
        /// </summary>
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter Force {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _force;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _force = value;
            }
        }
        [System.Management.Automation.ParameterAttribute]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute(new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer)}, Critical=true)]
        public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _server;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _server = value;
            }
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter RunAsync {
            [System.Diagnostics.DebuggerHidden]
            get {
                return _runAsync;
            }
            [System.Diagnostics.DebuggerHidden]
            set {
                _runAsync = value;
            }
        }
        protected override bool ShouldRunAsync {
            get {
                return _runAsync;
            }
        }
        protected override System.Type[] AffectedObjectTypes {
            get {
                return new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost) };
            }
        }
        /// <summary>
        /// Converts _host to an array of VMHostInterop and marks the Server parameter as ObnOnly,
        /// the same as the start and suspend host cmdlets.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
            moList = EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop>(_host).ToArray();
            parameterName = "VMHost";
            isServerParameterObnOnly = true;
        }
        /// <summary>
        /// Runs once for each client, loops over its hosts and collects the shutdown tasks for the
        /// base class to handle.
        /// </summary>
        protected override System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList) {
            System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> tasks = new System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>();
            string actionMessage = ResourceHelper.ResourceService.GetString("Core_StopVMHost_DoWork_ActionMessage");
            foreach (EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop host in EvteTo.VimAutomation.Sdk.Util10.CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop>(moList)) {
                // The prompt text includes the Force setting; declining skips only this host.
                if (!ShouldProcess(((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)host).Name, actionMessage + ": " + GetSpecifiedParameters())) {
                    continue;
                }
                try {
                    // Force goes with each shutdown request, and a null task is left out of the
                    // result.
                    EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop task = client.ComputeResourceService.ShutdownVmHost(host, Force);
                    if (task != null) {
                        tasks.Add(task);
                    }
                } catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex) {
                    _messageHelper.WriteNonTerminatingError(ex);
                }
            }
            return tasks;
        }
        /// <summary>
        /// Builds the "Force: ..." part of the confirmation text from the Force switch.
        /// </summary>
        private string GetSpecifiedParameters() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("Force: {0}", Force);
            return builder.ToString();
        }
    }
    /// <summary>
    /// Suspends VMs. As with StopVM, the work comes from VMTaskBaseCmdlet, and this class supplies
    /// _opName and ShouldRunAsync.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Suspend", "VM", SupportsShouldProcess = true, ConfirmImpact = System.Management.Automation.ConfirmImpact.High)]
    public class SuspendVM : EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.VMTaskBaseCmdlet {
        private bool _runAsync;
        protected override System.Type[] AffectedObjectTypes {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine) };
            }
        }
        public SuspendVM() {
            // The resource operation name is set in the constructor so it is there for the base
            // class's confirmation.
            _opName = ResourceHelper.ResourceService.GetString("Core_SuspendVm_Ctor_OperationName");
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter RunAsync {
            [System.Diagnostics.DebuggerHidden]
            get {
                return _runAsync;
            }
            [System.Diagnostics.DebuggerHidden]
            set {
                _runAsync = value;
            }
        }
        protected override bool ShouldRunAsync {
            get {
                return _runAsync;
            }
        }
    }
    /// <summary>
    /// Suspends the guest OS of a VM. ConfirmImpact is Medium, lower than PowerShell's default High
    /// threshold, so it does not prompt by default; parameter set "Vm" is used when none can be
    /// inferred.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Suspend", "VMGuest", SupportsShouldProcess = true, ConfirmImpact = System.Management.Automation.ConfirmImpact.Medium, DefaultParameterSetName = "Vm")]
    public class SuspendVmGuest : EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.VmGuestCmdletBase {
        public SuspendVmGuest() {
            _opName = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_SuspendVmGuest_OperationName;
        }
        /// <summary>
        /// Works out the connection DN from the VM's Uid and uses it to find the client that owns
        /// that VM. It asks that client to suspend the guest, writes the VMGuest it gets back to
        /// the pipeline and returns null, because there is no task to hand back.
        /// </summary>
        protected override EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop ExecuteCmdlet(string vmUid) {
            // Taking the connection from the VM Uid means each VM is sent to its own server, even
            // when VMs from several connections are piped in.
            string connectionId = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.GetConnectionDn(vmUid);
            EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client = EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId);
            EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest.VMGuest guest = client.VmGuestService.SuspendVmGuest(vmUid);
            WriteObject(guest);
            return null;
        }
    }
    /// <summary>
    /// Suspends hosts with a timeout and an optional evacuation. The flow is the same as the start
    /// and stop host cmdlets.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Suspend", "VMHost", SupportsShouldProcess = true, ConfirmImpact = System.Management.Automation.ConfirmImpact.High)]
    public class SuspendVMHost : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet {
        private bool _evacuate;
        private EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] _server;
        private bool _runAsync;
        private EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost[] _host = EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
        /// <summary>
        /// Default of 300 seconds, sent to SuspendVmHost and shown in the confirmation text.
        /// </summary>
        private int _timeoutSeconds = 300;
        public SuspendVMHost() {
        }
        [System.Management.Automation.ParameterAttribute(Position=0, ValueFromPipeline=true)]
        [EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.VmHostContextParameterAttribute]
        [EvteTo.VimAutomation.ViCore.Util10Ps.Provider.ProviderContextAttribute(SearchUp = true)]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ViParameterAttribute(Mandatory = true)]
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute(new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost)})]
        [System.Management.Automation.AliasAttribute(new string[] { "Host"})]
        public EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost[] VMHost {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _host;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _host = value;
            }
        }
        /// <summary>
        /// Binding rejects values below 1, so the suspend timeout is always positive.
        /// </summary>
        [System.Management.Automation.ValidateRangeAttribute((object)1, (object)2147483647)]
        [System.Management.Automation.ParameterAttribute]
        public int TimeoutSeconds {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _timeoutSeconds;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _timeoutSeconds = value;
            }
        }
        /// <summary>
        /// Read by DoWork through the _evacuate field and sent to SuspendVmHost for every host.
        /// </summary>
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter Evacuate {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _evacuate;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _evacuate = value;
            }
        }
        [EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet.ObnArgumentTransformationAttribute(new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.VIServer)}, Critical=true)]
        [System.Management.Automation.ParameterAttribute]
        public EvteTo.VimAutomation.ViCore.Types.V1.VIServer[] Server {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _server;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set {
                _server = value;
            }
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter RunAsync {
            [System.Diagnostics.DebuggerHidden]
            get {
                return _runAsync;
            }
            [System.Diagnostics.DebuggerHidden]
            set {
                _runAsync = value;
            }
        }
        protected override bool ShouldRunAsync {
            get {
                return _runAsync;
            }
        }
        protected override System.Type[] AffectedObjectTypes {
            get {
                return new System.Type[] { typeof(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost) };
            }
        }
        /// <summary>
        /// Fills moList with an array of VMHostInterop and names VMHost as its source parameter, so
        /// the base class can report problems against it.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out System.Collections.Generic.IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly) {
            moList = EvteTo.VimAutomation.Sdk.Util10.MoHelper.ConvertToVersion<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop>(_host).ToArray();
            parameterName = "VMHost";
            isServerParameterObnOnly = true;
        }
        /// <summary>
        /// Runs once for each client. For each confirmed host it requests a suspend with the
        /// timeout and the evacuate flag, and returns the non-null tasks.
        /// </summary>
        protected override System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> DoWork(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client, System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop> moList) {
            System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop> tasks = new System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop>();
            string actionMessage = ResourceHelper.ResourceService.GetString("Core_SuspendVMHost_DoWork_ActionMessage");
            foreach (EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop host in EvteTo.VimAutomation.Sdk.Util10.CommonUtil.DowncastList<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop, EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VMHostInterop>(moList)) {
                // Declining skips this host with no error; the prompt text comes from
                // GetSpecifiedParameters.
                if (!ShouldProcess(((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)host).Name, actionMessage + ": " + GetSpecifiedParameters())) {
                    continue;
                }
                try {
                    // TimeoutSeconds and _evacuate both go with each request. A VimException below
                    // is written as non-terminating, and the loop goes on.
                    EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop task = client.ComputeResourceService.SuspendVmHost(host, TimeoutSeconds, _evacuate);
                    if (task != null) {
                        tasks.Add(task);
                    }
                } catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException ex) {
                    _messageHelper.WriteNonTerminatingError(ex);
                }
            }
            return tasks;
        }
        /// <summary>
        /// Only TimeoutSeconds goes into the confirmation text, for example "TimeoutSeconds: 300";
        /// Evacuate is not shown there.
        /// </summary>
        private string GetSpecifiedParameters() {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendFormat("TimeoutSeconds: {0}", TimeoutSeconds);
            return builder.ToString();
        }
    }
    /// <summary>
    /// Updates VM tools. The cmdlet attribute does not set SupportsShouldProcess, so -WhatIf and
    /// -Confirm are not declared for it.
    /// </summary>
    [System.Management.Automation.CmdletAttribute("Update", "Tools")]
    public class UpdateVmTools : EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.VmGuestCmdletBase {
        private bool _noReboot;
        /// <summary>
        /// Starts as an explicit not-present switch, so ShouldRunAsync reads false until -RunAsync
        /// is given.
        /// </summary>
        private System.Management.Automation.SwitchParameter _runAsync = new System.Management.Automation.SwitchParameter(false);
        public UpdateVmTools() {
            _opName = EvteTo.VimAutomation.ViCore.Cmdlets.Resources.Strings.Core_UpdateVmTools_OperationName;
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter NoReboot {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _noReboot;
            }
            set {
                _noReboot = value;
            }
        }
        [System.Management.Automation.ParameterAttribute]
        public System.Management.Automation.SwitchParameter RunAsync {
            [System.Diagnostics.DebuggerHidden]
            get {
                return _runAsync;
            }
            [System.Diagnostics.DebuggerHidden]
            set {
                _runAsync = value;
            }
        }
        /// <summary>
        /// Reads IsPresent from the stored SwitchParameter, where the other cmdlets return a stored
        /// bool.
        /// </summary>
        protected override bool ShouldRunAsync {
            get {
                return _runAsync.IsPresent;
            }
        }
        /// <summary>
        /// Finds the client from the connection DN in the VM's Uid and starts the tools update,
        /// passing _noReboot. Unlike SuspendVmGuest, it returns the service's task to the base
        /// class and writes nothing itself.
        /// </summary>
        protected override EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop ExecuteCmdlet(string vmUid) {
            EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation client = EvteTo.VimAutomation.ViCore.Interop.V1.ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.GetConnectionDn(vmUid));
            return client.VmGuestService.UpdateVmTools(vmUid, _noReboot);
        }
    }
}

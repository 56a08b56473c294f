using System.Security;
using System.Threading;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest
{
    using System;
    using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
    using EvteTo.VimAutomation.ViCore.Util10.Task;

    /// <summary>
    /// Implementation for function called to wait for VMTools. 
    /// This is a client side task.
    /// </summary>
    internal class WaitToolsTaskImpl : ClientSideTaskImpl
    {
        #region Private fields

        private readonly VirtualMachineInterop _vm;

        private readonly string _hostUsername;

        private readonly SecureString _hostPassword;

        private readonly int _timeoutSeconds;

        /// <summary>
        /// Flag signifying whether we are in one of the loops that may require Cancel.
        ///  The flag is true on the time between the call to Run and the normal end of the
        ///  VixCOM method. If cancelled, the Cancel callback will set this flag
        ///  to false.
        /// </summary>
        private bool _isRunning;

        #endregion

        #region Public properties
        /// <summary>
        /// The virtual machine on which ToolsWait is invoked.
        /// </summary>
        public VirtualMachineInterop VM { get { return _vm; } }

        /// <summary>
        /// The username used for authentication with the vCenter Server.
        /// </summary>
        public string HostUsername { get { return _hostUsername; } }

        /// <summary>
        /// The password used for authentication with the vCenter Server.
        /// </summary>
        public SecureString HostPassword { get { return _hostPassword; } }

        /// <summary>
        /// Timeout in seconds for executing the wait operation.
        /// </summary>
        public int TimeoutSeconds { get { return _timeoutSeconds; } }

        /// <summary>
        /// Reads the flag that TaskCallback polls each second; it turns false once Cancel runs,
        /// which ends the completion loop early.
        /// </summary>
        public bool IsRunning { get { return _isRunning; } }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor setting the private fields.
        /// </summary>
        /// <param name="vm">The virtual machine on which ToolsWait is invoked.</param>
        /// <param name="timeoutSeconds">Timeout in seconds for executing the wait operation.</param>
        /// <param name="hostUsername">The username used for authentication with the vCenter Server.</param>
        /// <param name="hostPassword">The password used for authentication with the vCenter Server.</param>
        internal WaitToolsTaskImpl(VirtualMachineInterop vm,
                   int timeoutSeconds, string hostUsername, SecureString hostPassword)
            : base("WaitTools", null, TaskCallback)
        {
            _vm = vm;
            _hostUsername = hostUsername;
            _hostPassword = hostPassword;
            _timeoutSeconds = timeoutSeconds;
        }
        #endregion

        public override bool IsCancelable { get { return true; } }

        public override void Cancel()
        {
            // Cancel only clears the flag; the VIX job itself is left alone, and the callback
            // stops polling within about one second.
            _isRunning = false;
        }

        #region Run method

        /// <summary>
        /// Run the process: create and start a task and return it to to the client.
        /// In case of Asynchronous mode, the task object returned will not be
        /// in its final state, so the client must wait for its final state.
        /// </summary>
        public static ClientSideTaskImpl Run(VirtualMachineInterop vm,
                  string hostUsername, SecureString hostPassword, int timeoutSeconds)
        {
            var task = new WaitToolsTaskImpl(vm, timeoutSeconds, hostUsername, hostPassword);
            // This is the hiding Run on the concrete type, so the flag is set here. It must be
            // called through WaitToolsTaskImpl, because a call through the base type skips the
            // flag.
            task.Run();

            return task;
        }

        /// <summary>
        /// Set IsRunning true and call the overridden Run.
        /// </summary>
        public new void Run()
        {
            // The flag is set before base.Run starts the callback, which reads it at once.
            _isRunning = true;
            base.Run();
        }
        #endregion

        #region The processing method: TaskCallback

        /// <summary>
        /// Logs in on the host using the username and password in the task.
        /// Gets an IJob from VixCOM WaitForToolsInGuest and waits for the IJob to finish. 
        /// When the job is finished we assume the tools are working and we call 
        /// InventoryService.GetVmById to get the updated VM object and return it as task's result.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="taskResult">The task result passed as param. Will not be used.</param>
        /// <returns>The VM object with updated guest info.</returns>
        private static object TaskCallback(ClientSideTask task, object taskResult)
        {
            var waitToolsTask = (WaitToolsTaskImpl) task;
            var vixHelper = new VixHelper(waitToolsTask.VM, waitToolsTask.HostUsername, waitToolsTask.HostPassword);
            VixCOM.IHost host = null;
            try
            {
                host = vixHelper.LoginOnHost();
                VixCOM.IJob job = vixHelper.OpenVm(host)
                    .WaitForToolsInGuest(waitToolsTask.TimeoutSeconds == -1 ? 0 : waitToolsTask.TimeoutSeconds, null);
                var completed = false;
                // Checks for completion once a second until the job finishes or Cancel clears
                // IsRunning. An uncompleted job is left unread after a cancel.
                while (waitToolsTask.IsRunning && !completed)
                {
                    job.CheckCompletion(out completed);
                    Thread.Sleep(1000);
                }

                // The job's error code is checked only when the job finished; a cancelled wait
                // raises no VIX error here.
                if (completed)
                {
                    vixHelper.TryCheckVixErrorCode(job.GetError(),
                                                   String.Format(Resources.Strings.
                                                                     Client20_VmGuestServiceImpl_VixWaitForTools_ActionTitleWaitForTools,
                                                                 waitToolsTask.VM.Name));
                }
            }
            finally
            {
                // The collections run before and after Disconnect, so that finalizers of released
                // COM wrappers run around the host disconnect.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (host != null)
                {
                    host.Disconnect();
                    host = null;
                }
                vixHelper = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            VirtualMachine fullVm =
                ((InventoryServiceImpl)waitToolsTask.VM.Client.InventoryService).GetVmById(waitToolsTask.VM.Id);
            
            // After the tools respond, the inventory may still report a non-running guest state.
            // It is polled up to 10 more times, one second apart, and the last object is returned
            // even if the state never reached Running.
            for (int i = 10; fullVm.Guest.State != GuestState.Running && i > 0; --i)
            {
                Thread.Sleep(1000);
                fullVm = ((InventoryServiceImpl)waitToolsTask.VM.Client.InventoryService).GetVmById(waitToolsTask.VM.Id);
            }

            return fullVm;
        }

        #endregion
    }
}

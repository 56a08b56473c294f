/*
 * Implements the Get-VMHostService cmdlet, which lists the services of the given hosts. The cmdlet
 * turns its VMHost argument into an object list, and CreateWorker passes that list and the Refresh
 * switch to GetVMHostServiceWorker. The worker queries SystemManagementService once per host and
 * writes each result. A VimException is handled per host, so one failure does not stop the other
 * hosts.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using InteropTask = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;
using CmdletWorker = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker;
using VIObjectCoreInterop = EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    [Cmdlet(VerbsCommon.Get, "VMHostService", ConfirmImpact = ConfirmImpact.None)]
    public class GetVMHostService : BaseCmdlet, ParallelConnectionExecutor
    {
        private bool _refresh;
        private Types.V1.VIServer[] _server;
        /// <summary>
        /// Starts as DefaultVmHostValue.ArrayInstance instead of null, so the object list is built
        /// from that default when no host is given.
        /// </summary>
        private VMHost[] _vmHost = DefaultVmHostValue.ArrayInstance;

        #region Parameters

        /// <summary>
        /// The mandatory host list, bound by name, by position 0 or from the pipeline; "Host" is
        /// accepted as an alias.
        /// </summary>
        [ProviderContext]
        [Parameter(ValueFromPipeline = true, Position = 0)]
        [Alias("Host")]
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(typeof(VMHost))]
        [VmHostContextParameter]
        [ViParameter(Mandatory = true)]
        public VMHost[] VMHost
        {
            get { return _vmHost; }
            set { _vmHost = value; }
        }

        [Parameter]
        public SwitchParameter Refresh
        {
            get { return _refresh; }
            set { _refresh = value; }
        }

        [Parameter]
        [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
        public Types.V1.VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        #region Overrides of BaseCmdlet

        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }

        protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isServerParameterObnOnly)
        {
            // Literal name matching the VMHost parameter; it is used together with the host list
            // built from _vmHost below.
            parameterName = "VMHost";
            moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(_vmHost);

            isServerParameterObnOnly = false;
        }

        #endregion

        #region Implementation of ParallelConnectionExecutor

        protected override List<InteropTask> DoWork(VIAutomation client, List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            // Never used for this cmdlet; CreateWorker builds the worker that does the work.
            throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostServiceWorker class");
        }

        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
        {
            // Refresh is passed as its bool value, and the object list is downcast to the ViCore
            // interop type the worker takes.
            return new GetVMHostServiceWorker(outputSink, connectionId, CommonUtil.DowncastList<VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(moList), Refresh);
        }

        #endregion

        #region IWorkItemOutputSink

        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        #endregion
    }



    public class GetVMHostServiceWorker : CmdletWorker
    {
        /// <summary>
        /// Same value for every host this worker handles.
        /// </summary>
        private readonly bool _refresh;

        public GetVMHostServiceWorker(
            ThreadSafeList outputSink,
            string connectionId,
            List<ViCore.Interop.V1.VIObjectCoreInterop> moList,
            bool refresh)
            : base(outputSink, connectionId, moList)
        {
            _refresh = refresh;
        }

        #region Overrides of CmdletWorker

        protected override List<InteropTask> DoWork(List<ViCore.Interop.V1.VIObjectCoreInterop> moList)
        {
            // Each entry is cast to VMHostInterop, so the list is expected to hold hosts only.
            foreach (var entity in moList)
            {
                try
                {
                    // One query per host, with the Refresh flag passed unchanged, and its result
                    // is written as soon as it returns.
                    WriteOutput(Client.SystemManagementService.GetVMHostService((VMHostInterop)entity, _refresh),
                        true);
                }
                catch (VimException e)
                {
                    // Catching inside the loop keeps one host's VimException from skipping the
                    // hosts after it.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                }
            }

            // Returns no task list; output goes only through WriteOutput.
            return null;
        }
        #endregion

    }
}

using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    #region get-VMHostRoute

    /// <summary>See the get-help information for details.</summary>
    /// <seealso cref="!:help Get-VMHostRoute">Get-VMHostRoute help</seealso>
    [Cmdlet(VerbsCommon.Get, "VMHostRoute", ConfirmImpact = ConfirmImpact.None)]
    public class GetVMHostRoute : BaseCmdlet, ParallelConnectionExecutor
    {
        /// <summary>
        /// Starts from a default host value rather than null, so an unset VMHost still resolves
        /// through the provider context.
        /// </summary>
        private VMHost[] _vmHost = EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
        private VIServer[] _server;

        /// <summary>See help for details.</summary>
        [ValidateNotNullOrEmpty]
        [ObnArgumentTransformation(new[] { typeof(VMHost) }, Critical = true)]
        [Alias(new string[] { "Host" })]
        [VmHostContextParameter]
        [Parameter(ValueFromPipeline = true, Position = 0)]
        [ProviderContext(SearchUp = true)]
        public VMHost[] VMHost
        {
            get { return _vmHost; }
            set { _vmHost = value; }
        }

        [Parameter]
        [ObnArgumentTransformation(new[] { typeof(VIServer) }, Critical = true)]
        public VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #region BaseCmdlet Override

        /// <summary>
        /// See base class.
        /// </summary>
        protected override Type[] AffectedObjectTypes
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Overriden for the MoHelper methods.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                             out string parameterName,
                                                             out bool isServerParameterObnOnly)
        {
            moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_vmHost);
            parameterName = "VMHost";
            // True marks Server as used only for object-by-name resolution of VMHost.
            isServerParameterObnOnly = true;
        }

        /// <summary>
        /// While actually doing the work this method is called by the base class with the list of VIObject to work on.
        /// Expected to be overridden by child classes.
        /// </summary>
        /// <param name="moList">List of vicore client objects to work on</param>
        /// <param name="client">VIAutomationVersion via which to work</param>
        /// <returns>List of tasks if the cmdlet works async manner.</returns>
        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
        {
            // This override is never meant to run for this cmdlet, because GetVMHostRouteWorker
            // carries the logic; reaching it throws NotImplementedException.
            throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostRouteWorker class");
        }
        #region Parallel Execution method

        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
        {
            // The list is downcast to the ViCore interop type that the worker constructor expects.
            return new GetVMHostRouteWorker(outputSink, connectionId, CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList));
        }

        #endregion

        #endregion

        #region supplementary routines

        /// <summary>
        /// Method used to output objects to the cmdlet sink.
        /// </summary>        
        /// <param name="obj">A value to be output.</param>
        public void WriteOutput(object obj)
        {
            WriteObject(obj);
        }

        #endregion
    }
    #endregion
}

using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Framework;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Util10Ps.Provider;
using System;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    #region Get-VMHostPatch

    /// <summary>See the get-help information for details.</summary>
    /// <seealso cref="!:help Get-VMHostPatch">Get-VMHostPatch help</seealso>
    [Cmdlet(VerbsCommon.Get, "VMHostPatch", ConfirmImpact = ConfirmImpact.None, SupportsShouldProcess = false)]
    public class GetVMHostPatch : BaseCmdlet, ParallelConnectionExecutor
    {
        /// <summary>
        /// Starts from a default host value rather than null, so an unset VMHost still goes through
        /// the host resolution path.
        /// </summary>
        private VMHost[] _vmHost = Framework.DefaultValue.DefaultVmHostValue.ArrayInstance;
        private VIServer[] _server;

        /// <summary>See help for details.</summary>
        [Parameter(Position = 0, ValueFromPipeline = true)]
        [ViParameter(Mandatory = false, Critical = true)]
        [Alias(new string[] { "Host" })]
        [VmHostContextParameter]
        [ObnArgumentTransformation(new[] { typeof(VMHost) }, Critical = true)]
        [ValidateNotNull]
        [ProviderContext(SearchUp = true, AcceptableType = typeof(VMHost))]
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
            isServerParameterObnOnly = false;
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
            // This override is never meant to run for this cmdlet, because the per-connection
            // worker carries the logic; reaching it throws NotImplementedException.
            throw new NotImplementedException("The cmdlet logic is implemented in GetVMHostPatchWorker class");
        }        

        #region Parallel Execution method

        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(ThreadSafeList outputSink, string connectionId, List<Sdk.Interop.V1.VIObjectCoreInterop> moList)
        {
            return new GetVMHostPatchWorker(outputSink, connectionId, CommonUtil.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, VIObjectCoreInterop>(moList));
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

    /// <summary>
    /// Reads the installed patches of each host on one connection.
    /// </summary>
    public class GetVMHostPatchWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
    {
        public GetVMHostPatchWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList)
            : base(outputSink, connectionId, moList)
        {            
        }

        /// <summary>
        /// Method to perform the work that is defined for this cmdlet.
        /// </summary>
        /// <returns>A status descriptor or, if the cmdlet awaits on a task, a task descriptor.</returns>
        protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
        {
            List<VMHostInterop> vmHostIopList;
            if (moList == null)
            {
                // A null moList means no host was resolved from the parameters, so every host on
                // this connection is queried.
                vmHostIopList = Client.InventoryService.GetVMHost(
                   null, // ids
                   null, // names
                   null, // vicontianers
                   true, // extended properties
                   null, // datastores
                   null, // hostState_ref
                   null, // resource pool
                   null, // vms
                   null); // DistributedSwitches
            }
            else
            {
                vmHostIopList = CommonUtil.DowncastList<VIObjectCoreInterop, VMHostInterop>(moList);
            }

            foreach (VMHostInterop host in vmHostIopList)
            {
                try
                {
                    // The true flag is passed along with the result, which for a collection
                    // typically writes each patch as its own output item.
                    WriteOutput(Client.SystemManagementService.GetVmHostPatch(host), true);
                }
                catch (VimException vimException)
                {
                    // A failure on one host is reported and the loop continues with the next one;
                    // other exception types are not caught here.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
                }
            }
            // Null means there are no tasks to wait on.
            return null;
        }
    }

    #endregion
}

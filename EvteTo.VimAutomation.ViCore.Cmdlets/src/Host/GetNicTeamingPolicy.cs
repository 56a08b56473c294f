using System;
using System.Collections.Generic;
using System.Management.Automation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
    /// <summary>
    /// <para type="synopsis">Retrieves a hash table with the nic teaming policy settings of a physical adapters associated with a standard switch or users.</para>
    /// <para type="description">The Get-NicTeamingPolicy cmdlt retrieves the nic teaming policy settings of a physical adapters associated with a standard switch or users.</para>
    /// </summary>
    /// <example>
    ///   <code>PS C:\> Get-NicTeamingPolicy -VirtualSwitch $virtualSwitch</code>
    ///   <para>This command retrieves the nic teaming policy settings of a physical adapters associated with a standard switch.</para>
    /// </example>
    /// <example>
    ///   <code>PS C:\> Get-NicTeamingPolicy -VirtualPortGroup "VM Network"</code>
    ///   <para>This command retrieves the nic teaming policy settings of a physical adapters associated with a standard switch.</para>
    /// </example>
    [Cmdlet("Get", "NicTeamingPolicy", ConfirmImpact = ConfirmImpact.None)]
    public class GetNicTeamingPolicy : ViCore.Util10Ps.BaseCmdlet.BaseCmdlet, ParallelConnectionExecutor
    {
        #region Constants

        /// <summary>
        /// Internal so the worker can compare against it; the worker receives only the parameter
        /// set name.
        /// </summary>
        internal const String SwitchParameterSet = "switch";
        private const String PortGroupParameterSet = "pg";

        #endregion

        #region Parameters

        private VirtualSwitch[] _switches;

        /// <summary>
        /// <para type="description">Specifies the Virtual switch for witch you need to retrieve the teaming policy.</para>
        /// </summary>
        [Parameter(Position = 0, ValueFromPipeline = true, ParameterSetName = SwitchParameterSet)]
        [Alias("Switch")]
        [ValidateNotNull]
        [ObnArgumentTransformation(typeof(VirtualSwitch))]
        [ViParameter(Mandatory = true)]
        public VirtualSwitch[] VirtualSwitch
        {
            get { return _switches; }
            set { _switches = value; }
        }

        private VirtualPortGroup[] _portGroups;

        /// <summary>
        /// <para type="description">Specifies the port group for with you need to retrieve the teaming policy.</para>
        /// </summary>
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ParameterSetName = PortGroupParameterSet)]
        [Alias("PortGroup")]
        [ValidateNotNull]
        public VirtualPortGroup[] VirtualPortGroup
        {
            get { return _portGroups; }
            set { _portGroups = value; }
        }

        private VIServer[] _server;

        /// <summary>
        /// <para type="description">Specifies the vCenter Server systems on which you want to run the cmdlet. If no value is passed to this parameter, the command runs on the default servers. For more information about default servers, see the description of the Connect-VIServer cmdlet.</para>
        /// </summary>
        [Parameter]
        [ObnArgumentTransformation(typeof (VIServer), Critical = true)]
        public VIServer[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        #endregion

        #region BaseCmdlet Overrides

        protected override Type[] AffectedObjectTypes
        {
            get { return null; }
        }

        /// <summary>
        /// The parameter set decides which array becomes the object list; the name given is used
        /// when reporting errors.
        /// </summary>
        protected override void GetMoListFromCmdletParameter(out IList<Sdk.Interop.V1.VIObjectCoreInterop> moList,
                                                             out string parameterName,
                                                             out bool isServerParameterObnOnly)
        {
            if (ParameterSetName == SwitchParameterSet)
            {
                moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_switches);

                parameterName = nameof(VirtualSwitch);
            }
            else
            {
                moList = MoHelper.ConvertToVersion<Sdk.Interop.V1.VIObjectCoreInterop>(_portGroups);

                parameterName = nameof(VirtualPortGroup);
            }

            // False means Server is used to choose connections too, not just to resolve names.
            isServerParameterObnOnly = false;
        }

        /// <summary>
        /// This cmdlet runs through CreateWorker and per-connection workers, so the base DoWork
        /// path is never meant to be reached.
        /// </summary>
        protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList) =>
            throw new NotImplementedException("The cmdlet logic is implemented in GetAdvancedSettingWorker class");

        #endregion
        #region Parallel Connection Executor Interface

        /// <summary>
        /// Called once for each connection. The list is downcast to the ViCore interop type, and
        /// the parameter set name is passed because the worker has no access to cmdlet state.
        /// </summary>
        public Sdk.Util10Ps.BaseCmdlet.CmdletWorker CreateWorker(EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList outputSink,
                                                string connectionId,
                                                List<Sdk.Interop.V1.VIObjectCoreInterop> moList) =>
            new GetNicTeamingPolicyWorker(outputSink,
                                          connectionId,
                                          moList.DowncastList<Sdk.Interop.V1.VIObjectCoreInterop, ViCore.Interop.V1.VIObjectCoreInterop>(),
                                          ParameterSetName);

        public void WriteOutput(Object obj) => WriteObject(obj);
        #endregion
    }

    /// <summary>
    /// Runs the lookups for one connection; output goes through the shared sink so the base class
    /// can write it to the pipeline in order.
    /// </summary>
    public class GetNicTeamingPolicyWorker : ViCore.Util10Ps.BaseCmdlet.CmdletWorker
    {
        #region Properties

        private readonly String _parameterSetName;

        #endregion

        #region Constructors
        /// <summary>
        /// The constructor 
        /// </summary>
        /// <param name="outputSink">The <see cref="EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList"/> that managed by BaseCmdlet. This manager knows when to send the output object to the pipeline and ake sure the order is the same as the original.</param>
        /// <param name="parameterSetName"></param>
        /// <param name="connectionId">The connection Id need to be assigned to the connection in the object.</param>
        /// <param name="moList"></param> 
        public GetNicTeamingPolicyWorker(EvteTo.VimAutomation.Sdk.Util10.ThreadSafeList outputSink,
                                                String connectionId,
                                                List<VIObjectCoreInterop> moList,
                                                String parameterSetName)
           : base(outputSink, connectionId, moList)
        {
           _parameterSetName = parameterSetName;
        }
        #endregion
        #region Override Methods
        /// <summary>
        /// Every item must match the parameter set: switch set items are cast to
        /// VirtualSwitchInterop, all others to VirtualPortGroupInterop, and a mismatch throws
        /// InvalidCastException.
        /// </summary>
        protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
        {
           if (_parameterSetName == GetNicTeamingPolicy.SwitchParameterSet)
            {
                foreach (VirtualSwitchInterop switch_ in moList)
                {
                    try
                    {
                        // Each item uses its own client, so objects from different connections are
                        // still queried on the right server.
                        WriteOutput(switch_.Client.VirtualNetworkService.GetNicTeamingPolicy(switch_));
                    }
                    catch (VimException ex)
                    {
                        // A server error on one item is reported and the loop moves on to the next
                        // item.
                        Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                    }
                }
            }
            else
            {
                foreach (VirtualPortGroupInterop portGroup in moList)
                {
                    try
                    {
                        WriteOutput(portGroup.Client.VirtualNetworkService.GetNicTeamingPolicy(portGroup));
                    }
                    catch (VimException ex)
                    {
                        Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                    }
                }
            }

            // Results are already written to the sink, so no tasks are handed back.
            return null;
        }
        #endregion
    }
}

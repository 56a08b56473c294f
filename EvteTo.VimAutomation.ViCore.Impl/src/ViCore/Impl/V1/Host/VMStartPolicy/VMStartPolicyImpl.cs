/*
 * Holds one VM's auto-start and auto-stop settings on a host as values fixed by the internal
 * constructor, with the host ID and the VM's ID and name kept beside them. The VM object itself is
 * not built up front: the VM getter resolves it once through the client passed at construction and
 * caches it. The Client interface property instead looks up a client by the stored connection ID
 * on each read. Extension data is the AutoStartPowerInfo given to the constructor, returned as is.
 */
using System;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using VirtualMachine = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.VMStartPolicy
{
    /// <summary>
    /// Per-VM auto-start settings on a host; each Is*Inherited flag records whether the value comes
    /// from the host defaults.
    /// </summary>
    public class VMStartPolicyImpl :
        VersionedObjectImpl, VMStartPolicyInterop
    {
        #region Private Members

        private readonly String _vmId;
        private readonly String _virtualMachineName;
        private readonly String _vmHostId;
        /// <summary>
        /// Start action and start order have no inherited flag; only start delay, stop action, stop
        /// delay and the heartbeat wait carry one.
        /// </summary>
        private readonly VmStartAction _startAction;
        private readonly int _startDelay;
        private readonly bool _isStartDelayInherited;
        /// <summary>
        /// Null when the VM has no position in the start order.
        /// </summary>
        private readonly int? _startOrder;
        private readonly VmStopAction _stopAction;
        private readonly bool _isStopActionInherited;
        private readonly int _stopDelay;
        private readonly bool _isStopDelayInherited;
        private readonly bool _waitForHeartbeat;
        private readonly bool _isWaitForHeartbeatInherited;
        /// <summary>
        /// Copied from the client at construction so the Client property can resolve the client
        /// again later without holding it.
        /// </summary>
        private readonly string _connectionId;
        private readonly string _uid;

        /// <summary>
        /// Cache for the VM getter; stays null until the first read, then holds the first object
        /// fetched.
        /// </summary>
        private VirtualMachine _vm = null;
        /// <summary>
        /// Used only by InitializeVM; the Client interface property does not read it.
        /// </summary>
        private VIAutomation _client = null;

        private readonly AutoStartPowerInfo _extensionData = null;

        #endregion

        #region Public Propeties

        [Obsolete("Use VMId instead.")]
        public String VirtualMachineId
        {
            get
            {
                // Getter emits a deprecation warning on every read before returning the same value
                // as VMId.
                BaseCmdlet.MessageHelper.WriteObsoleteWarning(Resources.Strings.Client20_VMStartPolicyImpl_VirtualMachineId_Obsolete, true);
                return _vmId;
            }
        }

        /// <summary>
        /// Returns the same field as the obsolete VirtualMachineId, but reading it writes no
        /// warning.
        /// </summary>
        public String VMId
        {
            get { return _vmId; }
        }

        public VirtualMachine VM
        {
            get
            {
                if (_vm == null)
                {
                    // Lazy load without a lock; concurrent first reads may each query the
                    // inventory.
                    InitializeVM();
                }
                return _vm;
            }
        }

        private void InitializeVM()
        {
            // Takes element 0 without a count check, so a VM no longer found makes this getter
            // throw.
            _vm = _client.InventoryService.GetVM(new []{_vmId}, null, null, null, true, null, null)[0];
        }

        public String VirtualMachineName
        {
            get { return _virtualMachineName; }
        }

        /// <summary>
        /// Bare host ID as passed in; the host UID given to the constructor is used only to build
        /// this object's UID and is not stored.
        /// </summary>
        public String VmHostId
        {
            get { return _vmHostId; }
        }

        public VmStartAction StartAction
        {
            get { return _startAction; }
        }

        public int StartDelay
        {
            get { return _startDelay; }
        }

        public int? StartOrder
        {
            get { return _startOrder; }
        }

        public VmStopAction StopAction
        {
            get { return _stopAction; }
        }

        public int StopDelay
        {
            get { return _stopDelay; }
        }

        public bool WaitForHeartbeat
        {
            get { return _waitForHeartbeat; }
        }

        #endregion

        #region VMStartPolicyInterop Interface Implementation

        /// <summary>
        /// Looked up by connection ID on every read rather than returning _client, so the result
        /// follows the client manager's current mapping and may differ from the client that loads
        /// VM.
        /// </summary>
        VIAutomation VIObjectCoreInterop.Client
        {
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        public bool IsStartDelayInherited
        {
            get { return _isStartDelayInherited; }
        }

        public bool IsStopActionInherited
        {
            get { return _isStopActionInherited; }
        }

        public bool IsStopDelayInherited
        {
            get { return _isStopDelayInherited; }
        }

        public bool IsWaitForHeartbeatInherited
        {
            get { return _isWaitForHeartbeatInherited; }
        }

        public string Uid
        {
            get { return _uid; }
        }

        #endregion

        #region QueryImpl specific methods
        /// <summary>
        /// The client must not be null, since its ConnectionId is read here; vmHostUid and
        /// virtualMachineId feed only the UID, and virtualMachineId also becomes VMId.
        /// </summary>
        internal VMStartPolicyImpl(int startDelay,
            bool isStartDelayInherited,
            String virtualMachineId,
            String virtualMachineName,
            String vmHostId,
            String vmHostUid,
            VmStartAction startAction,
            int? startOrder,
            VmStopAction stopAction,
            bool isStopActionInherited, int stopDelay,
            bool isStopDelayInherited,
            bool waitForHeartbeat,
            bool isWaitForHeartbeatInherited,
            VIAutomation client,
            AutoStartPowerInfo autoStartPowerInfo)
        {
            _client = client;
            _startDelay = startDelay;
            _isStartDelayInherited = isStartDelayInherited;
            _vmId = virtualMachineId;
            _virtualMachineName = virtualMachineName;
            _vmHostId = vmHostId;
            _startAction = startAction;
            _startOrder = startOrder;
            _stopAction = stopAction;
            _isStopActionInherited = isStopActionInherited;
            _stopDelay = stopDelay;
            _isStopDelayInherited = isStopDelayInherited;
            _waitForHeartbeat = waitForHeartbeat;
            _isWaitForHeartbeatInherited = isWaitForHeartbeatInherited;
            _connectionId = client.ConnectionId;
            // Extension data is fixed at construction; there is no server refresh, so the lock
            // methods below do nothing.
            _extensionData = autoStartPowerInfo;
            // UID keyed by VM ID under the host UID, so each VM has one policy per host.
            _uid = DistinguishedName.AppendRdn(vmHostUid, "VMStartPolicy", virtualMachineId);
        }
        #endregion

        #region VMStartPolicyImpl ExtensionData

        /// <summary>
        /// Returns the constructor's AutoStartPowerInfo unchanged, so it is null whenever the
        /// caller passed null.
        /// </summary>
        public object ExtensionData
        {
            get
            {
                return _extensionData;
            }
        }

        /// <summary>
        /// Empty because this object never refreshes its extension data.
        /// </summary>
        void
            ExtensionData.LockUpdates()
        {
        }

        void
            ExtensionData.UnlockUpdates()
        {
        }

        #endregion
        /// <summary>
        /// Shows only the start action, so two policies with the same start action print the same
        /// text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("StartAction:{0}",
                                 StartAction);
        }
    }
}

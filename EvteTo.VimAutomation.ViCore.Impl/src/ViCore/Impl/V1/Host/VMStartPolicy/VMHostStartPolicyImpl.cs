/*
 * Represents a host's virtual machine auto-start policy as values fixed at construction, plus
 * extension data fetched from the server on demand. The host uid is built from the connection id
 * and host id, and the policy uid extends that uid with a VMHostStartPolicy component.
 * ExtensionData, LockUpdates and UnlockUpdates share the updated and lock flags under a lock on
 * this instance. The first read while unlocked replaces the constructor-supplied manager with a
 * freshly refreshed HostAutoStartManager, and later reads return that cached object.
 */
using System;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.VMStartPolicy;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.VMStartPolicy
{
    public class VMHostStartPolicyImpl :
        VersionedObjectImpl, VMHostStartPolicyInterop
    {
        #region Private Members

        private readonly string _connectionId;
        private readonly bool _enabled;
        private readonly int _startDelay;
        private readonly VmStopAction _stopAction;
        private readonly int _stopDelay;
        private readonly String _vmHostId;
        private readonly String _vmHostUid;
        private readonly bool _waitForHeartbeat;
        private readonly string _uid;

        /// <summary>
        /// Reference to the server-side auto-start manager; UpdateExtensionData binds a new view to
        /// it on each refresh.
        /// </summary>
        private readonly ManagedObjectReference _hostAutoStartManagerMoRef;

        private object _extensionData;
        /// <summary>
        /// Set only after UpdateExtensionData returns, so a refresh that throws is retried on the
        /// next unlocked read; it is never cleared afterwards.
        /// </summary>
        private bool _extensionDataUpdated;
        /// <summary>
        /// While true, ExtensionData returns whatever is cached, including the constructor-supplied
        /// manager, without contacting the server.
        /// </summary>
        private bool _lock;

        #endregion

        #region Public Propeties

        public String VMHostId
        {
            get { return _vmHostId; }
        }

        public String VMHostUid
        {
            get { return _vmHostUid; }
        }

        public bool Enabled
        {
            get { return _enabled; }
        }

        public int StartDelay
        {
            get { return _startDelay; }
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

        #region VMHostStartPolicyInterop Interface Implementation

        VIAutomation VIObjectCoreInterop.Client
        {
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        public string Uid
        {
            get { return _uid; }
        }

        #endregion

        #region QueryImpl specific methods
        internal VMHostStartPolicyImpl(string vmHostId, bool enabled,
            int startDelay, VmStopAction stopAction, int stopDelay,
            bool waitForHeartbeat,
            VIAutomation client, ManagedObjectReference hostAutoStartManagerMoRef, HostAutoStartManager extensionData)
        {
            _vmHostId = vmHostId;
            // Scoped by the connection id; the policy uid below is derived from this host uid.
            _vmHostUid = DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", vmHostId);

            _enabled = enabled;
            _vmHostId = vmHostId;
            _startDelay = startDelay;
            _stopAction = stopAction;
            _stopDelay = stopDelay;
            _waitForHeartbeat = waitForHeartbeat;
            _connectionId = client.ConnectionId;
            _uid = DistinguishedName.AppendRdn(_vmHostUid, "VMHostStartPolicy", "");

            _extensionData = extensionData;
            _hostAutoStartManagerMoRef = hostAutoStartManagerMoRef;
        }
        #endregion

        #region VMHostStartPolicyImpl ExtensionData

        public object ExtensionData
        {
            get
            {
                // Locking on this instance orders the refresh against LockUpdates and
                // UnlockUpdates, so the flags are never checked while another thread is changing
                // them.
                lock (this)
                {
                    // If ExtensionData has not been updated and updates are not locked then update
                    if (!_extensionDataUpdated && !_lock)
                    {
                        _extensionData = UpdateExtensionData();
                        _extensionDataUpdated = true;
                    }

                    return _extensionData;
                }
            }
        }

        void
            ExtensionData.LockUpdates()
        {
            lock (this)
            {
                _lock = true;
            }
        }

        void
            ExtensionData.UnlockUpdates()
        {
            lock (this)
            {
                _lock = false;
            }
        }

        private object UpdateExtensionData()
        {
            // Reaches the underlying VimClient by casting the connectivity service to
            // ConnectivityServiceImpl; the explicit cast throws InvalidCastException if the
            // client's service is another implementation.
            EvteTo.Vim.VimClient vimClient = ((Impl.V1.Service.ConnectivityServiceImpl)((VMHostStartPolicyInterop)this).Client.ConnectivityService).ViNetClient;
            HostAutoStartManager autoStartMgr = new HostAutoStartManager(vimClient, _hostAutoStartManagerMoRef);
            try
            {
                autoStartMgr.UpdateViewData();
            }
            catch (Exception ex)
            {
                // Any failure from the server refresh is rethrown as the exception the client's
                // error service builds from it, so callers of ExtensionData see that converted
                // exception instead of the raw one.
                throw ((VMHostStartPolicyInterop)this).Client.ErrorService
                                .ConvertRawServerException("Client20_FolderImpl_UpdateExtensionData_ViError", ex);
            }
            return autoStartMgr;
        }
        #endregion

        public override string ToString()
        {
            return string.Format("VMHostStartPolicy Enabled:{0}",
                                 Enabled);
        }
    }
}

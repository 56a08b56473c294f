/*
 * Holds the result of checking one patch against a host: whether it applies, whether it is
 * installed, and whether it needs a reconnect or a restart. All values are fixed at construction,
 * either copied from a patch manager status entry or passed in one by one. The host object is
 * fetched by id on the first VMHost read and then cached. Client looks the connection up again on
 * every call.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1;
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host
{
    public class VMHostPatchResultImpl : VersionedObjectImpl, VMHostPatchResultInterop
    {
        private readonly string _id;
        private readonly string _connectionId;
        private readonly string _vmHostId;
        /// <summary>
        /// The "VMHostPatchResultImpl" prefix comes from GetType().Name, so the key differs from a
        /// VMHostPatchImpl's key for the same server, host and patch id.
        /// </summary>
        private readonly string _uid;

        /// <summary>
        /// The four flags map one to one from HostPatchManagerStatus: Applicable, Installed,
        /// ReconnectRequired and RestartRequired.
        /// </summary>
        private readonly bool _isApplicable;
        private readonly bool _isInstalled;
        private readonly bool _needsReconnect;
        private readonly bool _needsRestart;

        private VMHost _vmHost;
        private VIAutomation _client;

        public string Id
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _id; }
        }

        public string VMHostId
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _vmHostId; }
        }

        public VMHost VMHost
        {
            get
            {
                // The host is cached only once a lookup returns non-null; otherwise every read
                // repeats the lookup through the client captured at construction.
                if (_vmHost == null)
                {
                    InitializeHost();
                }
                return _vmHost;
            }
        }

        private void InitializeHost()
        {
            _vmHost = _client.MoService.GetMoById<VMHostInterop>(_vmHostId);
        }

        public bool IsApplicable
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _isApplicable; }
        }

        public bool IsInstalled
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _isInstalled; }
        }

        public bool NeedsReconnect
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _needsReconnect; }
        }

        public bool NeedsRestart
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _needsRestart; }
        }

        /// <summary>
        /// Resolved on each read from the connection id stored at construction, not from _client,
        /// so it reflects the client manager's current entry for that connection.
        /// </summary>
        VIAutomation VIObjectCoreInterop.Client
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        public string Uid
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _uid; }
        }

        /// <summary>
        /// Copies each flag out of the status entry; the status object itself is not kept.
        /// </summary>
        internal VMHostPatchResultImpl(string hostId, HostPatchManagerStatus patchStatus, VIAutomation client)
        {
            _client = client;
            _id = patchStatus.Id;
            _vmHostId = hostId;
            _isApplicable = patchStatus.Applicable;
            _isInstalled = patchStatus.Installed;
            _needsReconnect = patchStatus.ReconnectRequired;
            _needsRestart = patchStatus.RestartRequired;
            _connectionId = client.ConnectionId;
            _uid = GetType().Name + "-" + client.ServerUri + "-" + hostId + "-" + _id;
        }

        /// <summary>
        /// Used when the flags come from somewhere other than a status entry. The Uid is formed the
        /// same way, so both constructors give the same key for the same host and patch.
        /// </summary>
        internal VMHostPatchResultImpl(string id, string hostId, bool isApplicable, bool isInstalled,
                                       bool needsReconnect, bool needsRestart, VIAutomation client)
        {
            _client = client;
            _id = id;
            _vmHostId = hostId;
            _isApplicable = isApplicable;
            _isInstalled = isInstalled;
            _needsReconnect = needsReconnect;
            _needsRestart = needsRestart;
            _connectionId = client.ConnectionId;
            _uid = GetType().Name + "-" + client.ServerUri + "-" + hostId + "-" + id;
        }

        #region Object overrides

        /// <summary>
        /// Only the patch id is shown; the host and server are carried by Uid.
        /// </summary>
        public override string ToString()
        {
            return Id;
        }

        #endregion
    }
}

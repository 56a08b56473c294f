/*
 * Holds one patch on a host as a read-only value: the patch id, the host id and, when known, the
 * install date and description. All values are copied in at construction and never change. The
 * host object is looked up by id through the client captured at construction the first time VMHost
 * is read. The Client property instead re-resolves the connection from the client manager by
 * connection id on every call.
 */
using System;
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
    public class VMHostPatchImpl : VersionedObjectImpl, VMHostPatchInterop
    {
        private readonly string _id;
        private readonly string _connectionId;
        private readonly string _vmHostId;
        /// <summary>
        /// A composite key built the same way in both constructors: type name, server URI, host id
        /// and patch id joined by hyphens. For example, host id "host-12" and patch id "P1" give
        /// "VMHostPatchImpl-", then the server URI, then "-host-12-P1".
        /// </summary>
        private readonly string _uid;

        private VMHost _vmHost;
        private VIAutomation _client;
        private DateTime? _installDate;
        private string _description;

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
                // A null lookup result is not cached, so the next read tries again.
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

        public DateTime? InstallDate
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _installDate; }
        }

        public string Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _description; }
        }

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
        /// Built from a patch manager status entry, which supplies only the patch id.
        /// </summary>
        internal VMHostPatchImpl(String hostId, HostPatchManagerStatus patchStatus, VIAutomation client)
        {
            _client = client;
            _id = patchStatus.Id;
            _vmHostId = hostId;
            _connectionId = client.ConnectionId;       
            _uid = GetType().Name + "-" + client.ServerUri + "-" + hostId + "-" + _id;

            // On HostPatchManagerStatus these values do not exist.
            _installDate = null;
            _description = null;         
        }

        /// <summary>
        /// Used when the date and description are known; installDate is non-nullable here, so
        /// InstallDate is never null for objects built by this constructor.
        /// </summary>
        internal VMHostPatchImpl(String id, String hostId, DateTime installDate,
                                 String description, VIAutomation client)
        {
            _client = client;
            _id = id;
            _vmHostId = hostId;
            _installDate = installDate;
            _description = description;
            _connectionId = client.ConnectionId;
            _uid = GetType().Name + "-" + client.ServerUri + "-" + hostId + "-" + id;
        }

        #region Object overrides

        /// <summary>
        /// Shows only the patch id, so the same patch on different hosts prints alike; Uid is what
        /// tells them apart.
        /// </summary>
        public override string ToString()
        {
            return Id;
        }

        #endregion
    }
}

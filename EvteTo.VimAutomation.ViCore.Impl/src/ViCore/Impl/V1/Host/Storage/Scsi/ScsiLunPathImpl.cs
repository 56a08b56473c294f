/*
 * Represents one multipath route to a SCSI LUN on a host as a read-only snapshot. The internal
 * constructor fixes all path attributes, but the owning LUN is resolved lazily. On the first read
 * of ScsiLun, the path asks the storage service for the host behind its storage system, lists that
 * host's LUNs and keeps the one whose Id equals the stored LUN id. The Uid nests the path name
 * under the owning LUN's UID.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Util10;
using VMVim = EvteTo.Vim;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.Scsi
{
    #region ScsiLunPathImpl

    public class ScsiLunPathImpl :
        VersionedObjectImpl,
        ScsiLunPathInterop,
        NamedObjectInterop
    {

        #region Private fields

        /// <summary>
        /// LUN Id in the "hostId/canonicalName" form that ScsiLunImpl builds; InitializeScsiLun
        /// needs an exact match on this value.
        /// </summary>
        private readonly string _scsiLunId;
        private readonly string _name;
        private readonly bool _preferred;
        private readonly string _sanId;
        private readonly ScsiLunPathState _state;
        private readonly string _connectionId;
        private readonly string _hostStorageSystemId;
        private readonly string _scsiCanonicalName;
        private readonly string _uid;
        private readonly string _scsiKey;
        /// <summary>
        /// Cached result of InitializeScsiLun; it stays null until the first ScsiLun read, and also
        /// when no LUN matched.
        /// </summary>
        private ScsiLun _scsiLun;
        private VIAutomation _client;

        private readonly VMVim.HostMultipathInfoPath _extensionData;
        #endregion

        #region Public properties

        public string Name
        {
            get { return _name; }
        }

        public string ScsiLunId
        {
            get { return _scsiLunId; }
        }

        public ScsiLun ScsiLun
        {
            get
            {
                // A null cache triggers the lookup. If the lookup found no match, the field stays
                // null, so every later read repeats the full server lookup and again returns null.
                if (_scsiLun == null)
                {
                    InitializeScsiLun();
                }

                return _scsiLun;
            }
        }

        /// <summary>
        /// Uses the client captured by the constructor. The steps depend on each other in order:
        /// storage system id to host id, host id to host object, host object to its LUN list, then
        /// a match by Id.
        /// </summary>
        private void InitializeScsiLun()
        {
            var hostId = _client.StorageService.GetHostIdByStorageSystemId(_hostStorageSystemId);
            
            // Takes element zero, so it relies on the inventory lookup returning at least one host
            // for this id.
            var vmhost = _client.InventoryService.GetVMHost(
                new[] { hostId },
                null,
                null,
                true,
                null,
                null,
                null,
                null,
                null)[0];

            var allScsiLunInDcForHost = _client.StorageService.GetScsiLun(vmhost, null, null, null);

            // Array.Find returns the first LUN whose Id equals _scsiLunId, or null when none does.
            _scsiLun = Array.Find(allScsiLunInDcForHost, interop => ((ScsiLunInterop)interop).Id == _scsiLunId);
        }


        [Obsolete("Use " + nameof(Name) + " instead(it holds the same value).")]
        public string LunPath
        {
            get
            {
                // Warns on each read, then returns the path name, the same value Name returns.
                BaseCmdlet.MessageHelper.WriteObsoleteWarning(
                    Strings.Client20_ScsiLunPathImpl_LunPath_Obsolete,
                    true);

                return _name;
            }
        }

        public string SanId
        {
            get { return _sanId; }
        }

        public ScsiLunPathState State
        {
            get { return _state; }
        }

        public bool Preferred
        {
            get { return _preferred; }
        }

        VIAutomation VIObjectCoreInterop.Client
        {
            // Resolved by connection id through the client manager on every access, not from the
            // _client field used by InitializeScsiLun.
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        internal string HostStorageSystemId
        {
            get { return _hostStorageSystemId; }
        }

        /// <summary>
        /// The operating system's canonical name for a SCSI logical unit.
        /// </summary>
        public string ScsiCanonicalName
        {
            get { return _scsiCanonicalName; }
        }

        /// <summary>
        /// Identifier for ScsiLunPath object
        /// </summary>
        public string Uid
        {
            get { return _uid; }
        }

        internal string ScsiKey { get { return _scsiKey; } }
        #endregion

        #region Constructors

        /// <summary>
        /// client must be non-null because its ConnectionId is read; scsiLunUid should be the
        /// owning LUN's UID so that this path's Uid nests under it.
        /// </summary>
        internal ScsiLunPathImpl(string name,
                                 string scsiLunId,
                                 string scsiLunUid,
                                 bool preferred,
                                 string sanId,
                                 ScsiLunPathState state,
                                 string hostStorageSystemId,
                                 string scsiCanonicalName,
                                 string scsiKey,
                                 VIAutomation client,
                                 VMVim.HostMultipathInfoPath extensionData)
        {
            _client = client;

            _name = name;
            _scsiLunId = scsiLunId;
            _preferred = preferred;
            _sanId = sanId;
            _state = state;
            _connectionId = client.ConnectionId;
            _hostStorageSystemId = hostStorageSystemId;
            _scsiCanonicalName = scsiCanonicalName;
            _scsiKey = scsiKey;
            // Appends a "ScsiLunPath" relative name carrying the path name to the LUN UID, which
            // makes the identifier unique per path within its LUN.
            _uid = DistinguishedName.AppendRdn(scsiLunUid, "ScsiLunPath", name);
            _extensionData = extensionData;
        }
        #endregion

        #region ExtensionData

        public object ExtensionData
        {
            get { return _extensionData; }
        }

        /// <summary>
        /// No-ops: the multipath extension data is assigned once in the constructor and never
        /// refreshed.
        /// </summary>
        void ViCore.Types.V1.ExtensionData.LockUpdates() { }

        void ViCore.Types.V1.ExtensionData.UnlockUpdates() { }

        #endregion

        public override string ToString()
        {
            // Formats as name, colon, state; a path named "p1" renders as "p1:" followed by the
            // state's enum name.
            return string.Format("{0}:{1}", Name, State);
        }
    }


    #endregion

}

/*
 * Describes a host's storage system: its mounted file system volumes, whether software iSCSI is
 * enabled, and the SCSI LUNs the host sees. The static constructor registers the server type and
 * its two properties, fileSystemVolumeInfo and storageDeviceInfo, which are the keys Create later
 * reads from its property dictionary. Create turns those raw server values into volume objects and
 * ScsiLunImpl instances, using the storage service to get the host id and per-LUN path switching
 * options, then passes the results to the constructor. The host object and the extension data are
 * fetched lazily, and the extension data refresh runs under a lock that LockUpdates can suspend.
 */
using System;
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using VMVim = EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
    #region VMHostStorageInfoImpl

    public class VMHostStorageInfoImpl :
        VersionedObjectImpl,
        VMHostStorageInfoInterop, EvteTo.VimAutomation.Types.VIObject
    {
        #region Private fields

        private readonly string _connectionId;
        private readonly VMVim.ManagedObjectReference _moRef;
        private readonly string _name;
        /// <summary>
        /// Create always passes an array here, empty rather than null when the server sent no
        /// volume info.
        /// </summary>
        private readonly HostFileSystemVolumeInfo[] _fileSystemVolumeInfo;
        private readonly ScsiLun[] _scsiLun;
        private readonly bool _softwareIScsiEnabled;
        private static ManagedClassInfo s_classInfo;
        private readonly string _uid;
        private readonly string _vmHostId;
        private VMHost _vmHost;
        private VIAutomation _client;
        /// <summary>
        /// Starts as the view handed to the constructor and is replaced by a fresh server fetch on
        /// the first unlocked read of ExtensionData.
        /// </summary>
        private object _extensionData;
        /// <summary>
        /// Set only after a refresh succeeds, so a successful fetch happens at most once per
        /// instance.
        /// </summary>
        private bool _extensionDataUpdated;
        /// <summary>
        /// While true, ExtensionData returns its current value without fetching; LockUpdates and
        /// UnlockUpdates toggle it.
        /// </summary>
        private bool _lock;
        #endregion

        #region Constructors


        static VMHostStorageInfoImpl()
        {
            // Maps the server type "HostStorageSystem" to this class under the name
            // "VMHostStorage"; the property names added next must match the keys Create indexes in
            // its dictionary.
            s_classInfo = new ManagedClassInfo("HostStorageSystem", typeof(VMHostStorageInfoImpl), "VMHostStorage", new Dictionary<string, ApiVersion>());
            s_classInfo.Properties.Add("fileSystemVolumeInfo", VmodlConstants.UnsetVmodlVersion);
            s_classInfo.Properties.Add("storageDeviceInfo", VmodlConstants.UnsetVmodlVersion);
        }

        /// <summary>
        /// client must be non-null because its ConnectionId is read. vmHostId is stored for the
        /// lazy host lookup and also used to build the UID.
        /// </summary>
        internal VMHostStorageInfoImpl(VMVim.ManagedObjectReference moRef,
                                       HostFileSystemVolumeInfo[] fileSystemVolumeInfo,
                                       bool softwareInternetScsiEnabled,
                                       ScsiLun[] scsiLun,
                                       string vmHostId,
                                       VIAutomation client,
                                       VMVim.HostStorageSystem extensionData)
        {
            _client = client;
            _connectionId = client.ConnectionId;
            _moRef = moRef;
            _fileSystemVolumeInfo = fileSystemVolumeInfo;
            _softwareIScsiEnabled = softwareInternetScsiEnabled;

            //Generate the UID
            string hostUid = EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(client.ConnectionId, "VMHost", vmHostId);
            // The UID nests the storage system's moRef string under a host UID built from the
            // connection id and host id. Create passes that same host UID to each ScsiLunImpl, so
            // the storage UID and the LUN UIDs share a prefix.
            _uid = DistinguishedName.AppendRdn(hostUid, "VMHostStorage", InteropHelper.ConvertToStringId(moRef));

            _scsiLun = scsiLun;
            _vmHostId = vmHostId;
            _extensionData = extensionData;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// The host this object reside on. 
        /// </summary>
        /// 
        public VMHost VMHost
        {
            get { 
                // The host is fetched by its id on first read and then cached; the lookup takes
                // element zero, so the id must resolve to at least one host.
                if(_vmHost == null)
                {
                    InitializeHost();
                }
                return _vmHost; 
            }
        }

        private void InitializeHost() {
            _vmHost = _client.InventoryService.GetVMHost(new List<string>() {_vmHostId}, null, null, true, null, null, null, null, null)[0];
        }



        public HostFileSystemVolumeInfo[] FileSystemVolumeInfo
        {
            get
            {
                return _fileSystemVolumeInfo;
            }
        }

        public bool SoftwareIScsiEnabled
        {
            get { return _softwareIScsiEnabled; }
        }

        [Obsolete("Use Get-ScsiLun cmdlet insted.")]
        public ScsiLun[] ScsiLun
        {
            get
            {
                // Warns on every read, then returns the LUN array that Create assembled.
                BaseCmdlet.MessageHelper.WriteObsoleteWarning(
                    Strings.Client20_VMHostStorageInfoImpl_ScsiLun_Obsolete,
                    true);

                return _scsiLun;
            }
        }

        internal static ManagedClassInfo ClassInfo
        {
            get { return s_classInfo; }
        }

        public string Id
        {
            get { return InteropHelper.ConvertToStringId(_moRef); }
        }

        public string VMHostId
        {
            get { return _vmHostId; }
        }

        string EvteTo.VimAutomation.Sdk.Types.V1.NamedObject.Name
        {
            get { return _name; }
        }

        string EvteTo.VimAutomation.Sdk.Types.V1.VIObject.Name
        {
            get { return _name; }
        }

        string EvteTo.VimAutomation.Types.NamedObject.Name
        {
            get { return _name; }
        }

        string EvteTo.VimAutomation.Types.VIObject.Name
        {
            get { return _name; }
        }

        VIAutomation VIObjectCoreInterop.Client
        {
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        public string Uid
        {
            get { return _uid; }
        }

        #endregion

        #region FactoryMethod

        /// <summary>
        /// props must contain both registered keys, because the indexer throws for a missing key; a
        /// null value under a key is handled, and the result then has empty collections. The host
        /// id is resolved first because every LUN needs it.
        /// </summary>
        internal static VMHostStorageInfoImpl Create(VMVim.ManagedObjectReference moRef, VimClient client, Dictionary<string, object> props, object extensionData)
        {
            var objId = InteropHelper.ConvertToStringId(moRef);

            // Derived from the storage system's id; it is reused for path switching queries, each
            // LUN's Id and the host UID.
            var hostId = client.StorageService.GetHostIdByStorageSystemId(objId);                        

            VMVim.HostFileSystemVolumeInfo fileSystemVolumeInfo = (VMVim.HostFileSystemVolumeInfo)props["fileSystemVolumeInfo"];
            VMVim.HostStorageDeviceInfo storageDeviceInfo = (VMVim.HostStorageDeviceInfo)props["storageDeviceInfo"];

            var fileSystemVolumeInfoList = new List<HostFileSystemVolumeInfo>();            
            if (fileSystemVolumeInfo != null)
            {
                foreach (var info in fileSystemVolumeInfo.MountInfo)
                {
                    // Each mount entry becomes one volume object built from its access mode, path,
                    // and the volume's capacity, name and type.
                    fileSystemVolumeInfoList.Add(new HostFileSystemVolumeInfoImpl(info.MountInfo.AccessMode, info.MountInfo.Path, info.Volume.Capacity, info.Volume.Name, info.Volume.Type));
                }
            }
            var scsiLunList = new List<EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun>();           

            bool softwareInternetScsiEnabled = false;
            if (storageDeviceInfo != null)
            {
                VMVim.ScsiLun[] scsiLunViews = null;
                // Cached LUN views come from extensionData, not props. With no extension data they
                // stay null, and every LUN then gets null extension data.
                if (extensionData != null && ((VMVim.HostStorageSystem)extensionData).StorageDeviceInfo != null)
                {
                    scsiLunViews = ((VMVim.HostStorageSystem)extensionData).StorageDeviceInfo.ScsiLun;
                }

                if (storageDeviceInfo.ScsiLun != null)
                {
                    foreach (var scsiLun in storageDeviceInfo.ScsiLun)
                    {
                        int? commandsToSwitchPath = null;
                        int? blocksToSwitchPath = null;
                        // Any exception from the policy query is swallowed, leaving both values
                        // null for this LUN while the loop moves on to the next one.
                        try
                        {
                            client.StorageService.GetHostPathSwitchingPolicyOptions(
                                InteropHelper.ConvertToMoRef(hostId),
                                scsiLun.CanonicalName,
                                out commandsToSwitchPath,
                                out blocksToSwitchPath);
                        }
                        catch (System.Exception)
                        {
                        }

                        VMVim.ScsiLun scsiLunFromCache = null;
                        if (scsiLunViews != null)
                        {
                            // Matches cached views by Key; the first view with an equal key is
                            // used, or null if none matches.
                            scsiLunFromCache = Array.Find(scsiLunViews, scsiLunView => scsiLunView.Key == scsiLun.Key);
                        }

                        scsiLunList.Add(new EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.Scsi.ScsiLunImpl(
                            scsiLun.CanonicalName,
                            StorageServiceImpl.GetScsiLunRuntimeName(scsiLun.CanonicalName, storageDeviceInfo),
                            scsiLun.Key,
                            scsiLun.LunType,
                            scsiLun.Model,
                            scsiLun.SerialNumber,
                            scsiLun.Vendor,
                            scsiLun.DeviceName,
                            StorageServiceImpl.GetScsiLunCapacityMB(scsiLun),
                            StorageServiceImpl.GetScsiLunMultipathPolicy(storageDeviceInfo, scsiLun),
                            commandsToSwitchPath,
                            blocksToSwitchPath,
                            objId,
                            hostId,
                            EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(((VIAutomation)client).ConnectionId, "VMHost", hostId),
                            client.StorageService.IsScsiLunLocalToHost(scsiLun, storageDeviceInfo),
                            client,
                            scsiLunFromCache));
                    }
                }

                // Read only when device info exists; otherwise the flag stays false.
                softwareInternetScsiEnabled = storageDeviceInfo.SoftwareInternetScsiEnabled;
            }

            // extensionData is cast to HostStorageSystem, so a non-null object of any other type
            // throws InvalidCastException here and in the cache lookup above.
            return new VMHostStorageInfoImpl(moRef, fileSystemVolumeInfoList.ToArray(), softwareInternetScsiEnabled, scsiLunList.ToArray(), hostId, client, (VMVim.HostStorageSystem)extensionData);
        }
        #endregion

        #region ExtensionData

        public object ExtensionData
        {
            get
            {
                // Locking on this instance serializes the refresh with LockUpdates and
                // UnlockUpdates. If UpdateExtensionData throws, the flag stays false and the next
                // unlocked read tries again.
                lock (this)
                {
                    if (!_extensionDataUpdated && !_lock)
                    {
                        _extensionData = UpdateExtensionData();
                        _extensionDataUpdated = true;
                    }
                    return _extensionData;
                }
            }
        }

        void ViCore.Types.V1.ExtensionData.LockUpdates()
        {
            lock (this)
            {
                // Once set, reads return whatever is held, even if no refresh has happened yet.
                _lock = true;
            }
        }

        void ViCore.Types.V1.ExtensionData.UnlockUpdates()
        {
            lock (this)
            {
                _lock = false;
            }
        }

        private object UpdateExtensionData()
        {
            // Casts the connectivity service to ConnectivityServiceImpl to reach the underlying
            // client; it then builds a new HostStorageSystem view over this moRef and loads its
            // data.
            var viClient = ((ConnectivityServiceImpl)((VIObjectCoreInterop)this).Client.ConnectivityService).ViNetClient;
            var extensionData = new VMVim.HostStorageSystem(viClient, _moRef);
            try
            {
                extensionData.UpdateViewData();
            }
            catch (System.Exception ex)
            {
                EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop objectAsObjectCoreInterop =
                    (EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop)this;

                // The server exception is converted through the client's error service into that
                // service's exception type and rethrown, so no partial view is returned.
                throw objectAsObjectCoreInterop.Client.ErrorService.ConvertRawServerException("Client20_FolderImpl_UpdateExtensionData_ViError", ex);
            }
            return extensionData;
        }

        public override string ToString()
        {
            // Returns the moRef-based Id.
            return Id;
        }

        #endregion
    }
    #endregion
}

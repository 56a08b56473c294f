/*
 * Represents one SCSI logical unit seen by a host as a fixed snapshot. The internal constructor
 * receives every LUN attribute and the properties only read them back, together with the raw
 * server ScsiLun object exposed as extension data. VMHostStorageInfoImpl.Create builds these
 * objects from a host's storage device info, and ScsiLunPathImpl finds its LUN again by comparing
 * against the Id composed here. The Id joins the host id and the canonical name, and the Uid nests
 * the canonical name under the host's UID, so both identify a LUN within one host.
 */
using System;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using VMVim = EvteTo.Vim;
using BaseCmdlet = EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage.Scsi
{
    #region ScsiLunImpl

    /// <summary>
    /// No member of this class assigns a field after the constructor, so every property returns the
    /// values captured when the object was built.
    /// </summary>
    public class ScsiLunImpl :
        VersionedObjectImpl,
        ScsiLunInterop
    {
        #region Private fields

        private readonly string _id;
        private readonly string _canonicalName;
        private readonly string _runtimeName;
        private readonly string _key;
        private readonly string _lunType;
        private readonly string _model;
        private readonly string _serialNumber;
        private readonly string _vendor;
        private readonly string _consoleDeviceName;
        /// <summary>
        /// Size in megabytes exactly as the caller supplied it, null included; CapacityGB is
        /// derived from this value.
        /// </summary>
        private readonly long? _capacityMB;
        private readonly ScsiLunMultipathPolicy _multipathPolicy;
        private readonly int? _commandsToSwitchPath;
        private readonly int? _blocksToSwitchPath;
        private readonly string _connectionId;
        private readonly string _hostStorageSystemId;
        private readonly string _uid;
        /// <summary>
        /// Locality flag computed by the storage service when Create builds the object, not
        /// re-evaluated later.
        /// </summary>
        private readonly bool _isLocal;
        private VMHost _vmHost;
        private VIAutomation _client;
        /// <summary>
        /// Raw server view that Create matched by key; it is null when no cached view matched, and
        /// ExtensionData then returns null.
        /// </summary>
        private readonly VMVim.ScsiLun _extensionData;

        #endregion

        #region Public properties

        public string Id
        {
            get { return _id; }
        }

        public string CanonicalName
        {
            get { return _canonicalName; }
        }

        public string RuntimeName
        {
            get { return _runtimeName; }
        }

        public string Key
        {
            get { return _key; }
        }

        public string LunType
        {
            get { return _lunType; }
        }

        public string Model
        {
            get { return _model; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
        }

        public string Vendor
        {
            get { return _vendor; }
        }

        public string ConsoleDeviceName
        {
            get { return _consoleDeviceName; }
        }

        public long? CapacityMB
        {
            get { return _capacityMB; }
        }

        public decimal? CapacityGB
        {
            // Not stored: recomputed from CapacityMB through UnitConverter on every read, so the
            // two values always agree.
            get { return UnitConverter.ConvertMBToGB(CapacityMB); }
        }

        public ScsiLunMultipathPolicy MultipathPolicy
        {
            get { return _multipathPolicy; }
        }

        public int? CommandsToSwitchPath
        {
            get { return _commandsToSwitchPath; }
        }

        public int? BlocksToSwitchPath
        {
            get { return _blocksToSwitchPath; }
        }

        ViCore.Interop.V1.VIAutomation VIObjectCoreInterop.Client
        {
            // Looked up by connection id on every access instead of held as a reference, so it
            // returns whatever client the manager currently has for that connection.
            get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
        }

        internal string HostStorageSystemId
        {
            get { return _hostStorageSystemId; }
        }

        [Obsolete("Use " + nameof(VMHostId) + " instead", false)]
        public string HostId
        {
            get
            {
                // Writes an obsolete warning through the cmdlet message helper on every read, then
                // returns the same host id as VMHostId.
                BaseCmdlet.MessageHelper.WriteObsoleteWarning(
                    Strings.Client20_ScsiLunImpl_HostId_Obsolete,
                    true);

                return _vmHost.Id;
            }
        }

        [Obsolete("Use " + nameof(VMHost) + "." + nameof(VMHost.Id) + " instead", false)]
        public string VMHostId
        {
            get { return _vmHost.Id; }
        }

        public VMHost VMHost
        {
            get { return _vmHost; }
        }

        public string Uid
        {
            get { return _uid; }
        }

        public bool IsLocal
        {
            get { return _isLocal; }
        }


        #endregion

        #region Constructors

        /// <summary>
        /// Copies the values as given. hostId feeds only Id, while vmHostUid feeds both the VMHost
        /// reference and Uid, so callers must pass identifiers for the same host. client must be
        /// non-null because its ConnectionId is read here.
        /// </summary>
        internal ScsiLunImpl(string canonicalName,
                             string runtimeName,
                             string key,
                             string lunType,
                             string model,
                             string serialNumber,
                             string vendor,
                             string consoleDeviceName,
                             long? capacityMB,
                             ScsiLunMultipathPolicy multipathPolicy,
                             int? commandsToSwitchPath,
                             int? blocksToSwitchPath,
                             string hostStorageSystemId,
                             string hostId,
                             string vmHostUid,
                             bool isLocal,
                             VIAutomation client,
                             VMVim.ScsiLun extensionData)
        {
            _client = client;
            _canonicalName = canonicalName;
            _runtimeName = runtimeName;
            _key = key;
            _lunType = lunType;
            _model = model;
            _serialNumber = serialNumber;
            _vendor = vendor;
            _consoleDeviceName = consoleDeviceName;
            _capacityMB = capacityMB;
            _multipathPolicy = multipathPolicy;
            _commandsToSwitchPath = commandsToSwitchPath;
            _blocksToSwitchPath = blocksToSwitchPath;
            _connectionId = client.ConnectionId;
            _hostStorageSystemId = hostStorageSystemId;
            // Builds the host reference from its UID through MoServiceImpl rather than fetching
            // the host here; VMHost, HostId and VMHostId all read this one field.
            _vmHost = Impl.V1.Service.MoServiceImpl.CreateSmartLazyMo<VMHostInterop>(vmHostUid);
            _uid = GenerateScsiUid(vmHostUid, _canonicalName);
            _isLocal = isLocal;
            // Example: hostId "host-1" and canonicalName "naa.1" give the Id "host-1/naa.1", which
            // is the form ScsiLunPathImpl compares against when it resolves its LUN.
            _id = hostId + "/" + canonicalName;
            _extensionData = extensionData;
        }

        /// <summary>
        /// Appends a "ScsiLun" relative name carrying the canonical name to the host UID; because
        /// the method is static, other code can compute the same UID without building an object.
        /// </summary>
        internal static string GenerateScsiUid(string hostUid, string canonicalName)
        {
            return DistinguishedName.AppendRdn(hostUid, "ScsiLun", canonicalName);
        }


        #endregion

        #region ExtensionData

        public object ExtensionData
        {
            get { return _extensionData; }
        }

        /// <summary>
        /// Both lock hooks do nothing because this extension data is set once in the constructor
        /// and never refreshed.
        /// </summary>
        void ViCore.Types.V1.ExtensionData.LockUpdates() { }

        void ViCore.Types.V1.ExtensionData.UnlockUpdates() { }

        #endregion

        public override string ToString()
        {
            // Returns the canonical name, so formatted output shows the device name rather than
            // the composite Id.
            return CanonicalName;
        }
    }

    #endregion
}

/*
 * Holds one host disk's device name, geometry and identity, all set once by the constructor. The
 * constructor derives both identifiers from the LUN it belongs to: Uid goes through
 * GenerateVMHostDiskUid, and Id is a plain string join. Of the client it keeps only the connection
 * id. The host is resolved lazily from its uid, while the LUN object is kept as passed.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using ScsiLun = EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage.Scsi.ScsiLun;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   /// <summary>
   /// Immutable disk snapshot; its extension data is fixed at creation and never refreshed.
   /// </summary>
   public class VMHostDiskImpl : VersionedObjectImpl,
      VMHostDiskInterop
   {
      #region Fields

      private readonly string _id;
      private readonly string _deviceName;
      private readonly long _cylinders;
      private readonly int _heads;
      private readonly int _sectors;
      private readonly long _totalSectors;

      /// <summary>
      /// Read from the client in the constructor, so a null client throws there before any
      /// identifier is built.
      /// </summary>
      private readonly string _connectionId;
      /// <summary>
      /// Derived in the constructor rather than passed in, so it always matches the LUN uid and
      /// device name given at creation.
      /// </summary>
      private readonly string _uid;

      private readonly VMHost _vmHost;
      private readonly ScsiLun _scsiLun;

      private readonly HostDiskPartitionInfo _extensionData;

      #endregion

      #region Public properties

      public string Id
      {
         get { return _id; }
      }

      public string DeviceName
      {
         get { return _deviceName; }
      }

      public long Cylinders
      {
         get { return _cylinders; }
      }

      public int Heads
      {
         get { return _heads; }
      }

      public int Sectors
      {
         get { return _sectors; }
      }

      public long TotalSectors
      {
         get { return _totalSectors; }
      }

      /// <summary>
      /// The client is looked up by connection id on every read instead of being held.
      /// </summary>
      VIAutomation VIObjectCoreInterop.Client
      {
         get { return ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(_connectionId); }
      }

      public VMHost VMHost
      {
         get { return _vmHost; }
      }

      public ScsiLun ScsiLun
      {
         get { return _scsiLun; }
      }

      public string Uid
      {
         get { return _uid; }
      }
      #endregion

      #region Constructors

      /// <summary>
      /// scsiLunId and scsiLunUid are used only to build Id and Uid and are not stored; ScsiLun
      /// returns the separate scsiLun argument.
      /// </summary>
      internal VMHostDiskImpl(string deviceName, long cylinders, int heads, int sectors, long totalSectors,
         string scsiLunId, string scsiLunUid,
         string vmHostUid, ScsiLun scsiLun, VIAutomation client, 
          HostDiskPartitionInfo extensionData)
      {
         _deviceName = deviceName;
         _cylinders = cylinders;
         _heads = heads;
         _sectors = sectors;
         _totalSectors = totalSectors;

         // Lazy host from its uid; the LUN object is taken as given.
         _vmHost = MoServiceImpl.CreateSmartLazyMo<VMHostInterop>(vmHostUid);
         _scsiLun = scsiLun;

         _connectionId = client.ConnectionId;
         // Uid nests the device name under the LUN uid; Id joins the LUN id and device name with
         // "/", for example "lun1/vmhba1:0:0".
         _uid = GenerateVMHostDiskUid(scsiLunUid, deviceName);
         _id = scsiLunId + "/" + deviceName;

         _extensionData = extensionData;
      }

      #endregion

      #region Public methods
      /// <summary>
      /// Two disks with the same device name on different LUNs print alike; Id tells them apart.
      /// </summary>
      public override string ToString()
      {
            return DeviceName;
      }

        #region Internal methods statics

        /// <summary>
        /// Static, so a disk uid can be computed from a LUN uid and device name without building a
        /// disk.
        /// </summary>
        internal static string GenerateVMHostDiskUid(string parentUid, string deviceName)
      {
         return DistinguishedName.AppendRdn(parentUid, MoTypes.VMHostDisk, deviceName);
      }
        #endregion/Internal methods statics
        #endregion/Public methods

        #region ExtensionData
        /// <summary>
        /// Returns the partition info given at creation, which is null if the caller passed null.
        /// </summary>
        public object ExtensionData
        {
           get { return _extensionData; }
        }

        /// <summary>
        /// No-ops because the extension data never refreshes.
        /// </summary>
        void ExtensionData.LockUpdates() { }

        void ExtensionData.UnlockUpdates() { }
        #endregion/ExtensionData
   }
}

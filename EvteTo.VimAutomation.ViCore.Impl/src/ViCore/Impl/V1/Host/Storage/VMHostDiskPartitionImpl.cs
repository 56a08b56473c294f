/*
 * Represents one partition on a host disk as a fixed value built from the partition numbers, a
 * server type string and the owning disk's identifiers. The constructor maps the type string to an
 * enum. It derives both Id and Uid from a local name made of the partition number and the sector
 * range. The client is not stored but resolved from the saved connection id on each read.
 * Extension data is fixed at construction, so the lock and unlock calls do nothing.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Host.Storage
{
   public class VMHostDiskPartitionImpl : VersionedObjectImpl,
      VMHostDiskPartitionInterop
   {
      #region Fields

      private readonly string _id;
      private readonly int _partitionNumber;
      private readonly sbyte _attributes;
      private readonly bool _logical;
      private readonly long _startSector;
      private readonly long _endSector;
      private readonly VMHostDiskPartitionType _type;

      /// <summary>
      /// Kept instead of the client, so Client looks the client up in the client manager every time
      /// it is read.
      /// </summary>
      private readonly string _connectionId;
      private readonly string _uid;

      private VMHostDisk _vmHostDisk;

      private readonly HostDiskPartitionAttributes _extensionData;

      #endregion

      #region Public properties

      public string Id
      {
         get { return _id; }
      }

      public int PartitionNumber
      {
         get { return _partitionNumber; }
      }

      public sbyte Attributes
      {
         get { return _attributes; }
      }

      public bool Logical
      {
         get { return _logical; }
      }

      public long StartSector
      {
         get { return _startSector; }
      }

      public long EndSector
      {
         get { return _endSector; }
      }

      public VMHostDiskPartitionType Type
      {
         get { return _type; }
      }

      public VMHostDisk VMHostDisk
      {
         get { return _vmHostDisk; }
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

      #region Constructors

      internal VMHostDiskPartitionImpl(int partitionNumber, sbyte attributes, bool logical, long startSector, long endSector,
         string type,
         string vmHostDiskId, string vmHostDiskUid, VMHostDisk vmHostDisk,
         VIAutomation client, HostDiskPartitionAttributes extensionData)
      {
         _partitionNumber = partitionNumber;
         _attributes = attributes;
         _logical = logical;
         _startSector = startSector;
         _endSector = endSector;

         // Matches the server's partition type strings exactly, case included; null or any
         // unlisted value becomes Unknown.
         switch (type)
         {
            case "none": _type = VMHostDiskPartitionType.None; break;
            case "extended": _type = VMHostDiskPartitionType.Extended; break;
            case "linuxNative": _type = VMHostDiskPartitionType.LinuxNative; break;
            case "linuxSwap": _type = VMHostDiskPartitionType.LinuxSwap; break;
            case "ntfs": _type = VMHostDiskPartitionType.Ntfs; break;
            case "vmfs": _type = VMHostDiskPartitionType.Vmfs; break;
            case "vmkDiagnostic": _type = VMHostDiskPartitionType.VmkDiagnostic; break;
            default: _type = VMHostDiskPartitionType.Unknown; break;
         }

         _connectionId = client.ConnectionId;
         // Example: partition 3 spanning sectors 2048 to 4095 gives the local name "3:2048-4095".
         // With disk id D, the Id becomes "D/3:2048-4095", and the Uid appends a
         // VMHostDiskPartition RDN with that name to the disk uid.
         string localName = string.Format("{0}:{1}-{2}", partitionNumber,
            startSector, endSector);
         _uid = GenerateScsiUid(vmHostDiskUid, localName);
         _id = vmHostDiskId + "/" + localName;

         _vmHostDisk = vmHostDisk;
         _extensionData = extensionData;
      }

      #endregion

      #region Public methods
      public override string ToString()
      {
         // Example: partition 3 of type Vmfs prints as "3-Vmfs".
         return string.Format("{0}-{1}", PartitionNumber, Type);
      }

        #region Internal methods statics

        /// <summary>
        /// Static, so a partition uid can be computed from a disk uid and a local name without an
        /// instance.
        /// </summary>
        internal static string GenerateScsiUid(string parentUid, string id)
      {
         return DistinguishedName.AppendRdn(parentUid, MoTypes.VMHostDiskPartition, id);
      }
        #endregion/Internal methods statics
        #endregion/Public methods

        #region ExtensionData
        public object ExtensionData
        {
           get { return _extensionData; }
        }

        /// <summary>
        /// Both are empty because this extension data is never refreshed from the server.
        /// </summary>
        void ExtensionData.LockUpdates() { }

        void ExtensionData.UnlockUpdates() { }
        #endregion/ExtensionData
   }
}

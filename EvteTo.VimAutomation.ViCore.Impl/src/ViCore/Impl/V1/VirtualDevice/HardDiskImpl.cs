/*
 * Builds a read-only hard disk object in one of two ways. One constructor takes a VirtualDisk
 * attached to a VM and reads the disk type, file name and disk mode from whichever backing class
 * the disk has. The other takes the values directly for a disk that is not attached. The virtual
 * device service turns the disk mode into a persistence policy, and the IsAttachedToVM flag
 * records which constructor ran.
 */
using System.Diagnostics;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Util10.Common;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   internal class HardDiskImpl : VirtualDeviceImpl, HardDiskInterop
   {
      #region Private Members

      private PersistencePolicy _persistence;
      private DiskType _diskType;
      private string _filename;
      /// <summary>
      /// Capacity in kilobytes, as reported by the server or passed in; CapacityGB is derived from
      /// it.
      /// </summary>
      private long _capacityKB;
      private bool _isAttachedToVM;

      #endregion

      #region Public Properties

      public PersistencePolicy Persistence
      {
         [DebuggerStepThrough]
         get
         {
            return _persistence;
         }
      }

      public DiskType DiskType
      {
         [DebuggerStepThrough]
         get
         {
            return _diskType;
         }
      }

      public string Filename
      {
         [DebuggerStepThrough]
         get
         {
            return _filename;
         }
      }

      public long CapacityKB
      {
         [DebuggerStepThrough]
         get
         {
            return _capacityKB;
         }
      }

      /// <summary>
      /// Recomputed on every read from CapacityKB through UnitConverter, so it always tracks the
      /// stored kilobyte value.
      /// </summary>
      public decimal CapacityGB
      {
         [DebuggerStepThrough]
         get
         {
            return UnitConverter.ConvertKBToGB(CapacityKB);
         }
      }

      /// <summary>
      /// True for disks built from a VirtualDisk and false for those built from separate values.
      /// </summary>
      internal bool IsAttachedToVM
      {
         [DebuggerStepThrough]
         get
         {
            return _isAttachedToVM;
         }
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Builds a disk that is attached to a VM. Persistence defaults to IndependentPersistent and changes
      /// only when the backing reports a disk mode that converts to a policy.
      /// </summary>
      internal HardDiskImpl(VirtualDisk disk, string parentId, VimClient client)
         : base(disk, parentId, "HardDisk", client)
      {
         _capacityKB = disk.CapacityInKB;
         _persistence = PersistencePolicy.IndependentPersistent;

         // Stays null for raw-disk version 2 backings and unrecognized backings, which skips the
         // conversion below.
         string diskMode = null;
         // An unrecognized backing leaves the file name null and the disk type at its default.
         var backing = disk.Backing;
         // A raw-disk version 2 backing supplies no disk mode, so these disks keep the IndependentPersistent
         // default.
         if (backing is VirtualDiskRawDiskVer2BackingInfo)
         {
            _diskType = DiskType.RawVirtual;
            _filename = ((VirtualDiskRawDiskVer2BackingInfo)backing).DescriptorFileName;
         }
         else if (backing is VirtualDiskFlatVer1BackingInfo)
         {
            // Both flat backing versions map to DiskType.Flat and read the same file name and disk
            // mode fields.
            _diskType = DiskType.Flat;
            _filename = ((VirtualDiskFlatVer1BackingInfo)backing).FileName;
            diskMode = ((VirtualDiskFlatVer1BackingInfo)backing).DiskMode;
         }
         else if (backing is VirtualDiskFlatVer2BackingInfo)
         {
            _diskType = DiskType.Flat;
            _filename = ((VirtualDiskFlatVer2BackingInfo)backing).FileName;
            diskMode = ((VirtualDiskFlatVer2BackingInfo)backing).DiskMode;
         }
         else if (backing is VirtualDiskRawDiskMappingVer1BackingInfo)
         {
            // The mode is matched case-insensitively against the enum names; a value that matches
            // neither leaves _diskType at its default.
            string compatibilityMode = ((VirtualDiskRawDiskMappingVer1BackingInfo)backing).CompatibilityMode;
            if (compatibilityMode.Equals(VirtualDiskCompatibilityMode.physicalMode.ToString(), System.StringComparison.InvariantCultureIgnoreCase))
            {
               _diskType = DiskType.RawPhysical;
            }
            else if (compatibilityMode.Equals(VirtualDiskCompatibilityMode.virtualMode.ToString(), System.StringComparison.InvariantCultureIgnoreCase))
            {
               _diskType = DiskType.RawVirtual;
            }
            _filename = ((VirtualDiskRawDiskMappingVer1BackingInfo)backing).FileName;
            diskMode = ((VirtualDiskRawDiskMappingVer1BackingInfo)backing).DiskMode;
         }

         if (diskMode != null)
         {
            // A mode the service cannot convert yields null, and the default policy stays.
            PersistencePolicy? prospectivePersistence = VirtualDeviceServiceImpl.ConvertDiskModeToPersistencePolicy(diskMode);
            if (prospectivePersistence.HasValue)
            {
               _persistence = prospectivePersistence.Value;
            }
         }

         _isAttachedToVM = true;
      }

      /// <summary>
      /// Instantiates an unattached harddisk object.
      /// </summary>
      internal HardDiskImpl(string uid, string name, string parentId, PersistencePolicy persistence,
         DiskType diskType, string filename, long capacityKB, VimClient client)
         : base(uid, name, parentId, "HardDisk", client)
      {
         // Values are stored as given with no checks; this path never reads a backing.
         _persistence = persistence;
         _diskType = diskType;
         _filename = filename;
         _capacityKB = capacityKB;
         _isAttachedToVM = false;
      }

      #endregion
   }
}

/*
 * Represents a raw-mapped virtual hard disk, taking its device name and, for version 1 mapping
 * backings, a LUN UUID from the disk backing. The SCSI canonical name is not read from the
 * backing. Instead the getter asks the storage service for it on first use and caches the result.
 */
using System.Diagnostics;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   /// <summary>
   /// HardDisk property implementation
   /// </summary>
   internal class RawHardDiskImpl : HardDiskImpl, RawHardDisk
   {
      readonly string _deviceName;
      /// <summary>
      /// Not readonly, because the ScsiCanonicalName getter fills it lazily.
      /// </summary>
      string _scsiCanonicalName;
      readonly string _lunUuid;

      public string DeviceName
      {
         [DebuggerStepThrough]
         get { return _deviceName; }
      }

      public string ScsiCanonicalName
      {
         get
         {
            // If name isn't yet set and we do have an uid fetch the name from the vCenter
            if (string.IsNullOrEmpty(_scsiCanonicalName) && !string.IsNullOrEmpty(_lunUuid))
            {
               // The result is cached in the field. A null or empty answer leaves the field empty,
               // so the next read asks the service again.
               _scsiCanonicalName = VimClient.StorageService.GetScsiCanonicalNameForRawHardDisk(this);
            }
            return _scsiCanonicalName;
         }
      }

      internal string LunUuid
      {
         [DebuggerStepThrough]
         get { return _lunUuid; }
      }

      internal RawHardDiskImpl(VirtualDisk disk, string parentId, VimClient client)
         : base(disk, parentId, client)
      {
         // Only version 1 mapping backings carry a LUN UUID. For any other backing it stays null,
         // and ScsiCanonicalName then always returns null.
         if (disk.Backing is VirtualDiskRawDiskMappingVer1BackingInfo)
         {
            var backingInfo = (VirtualDiskRawDiskMappingVer1BackingInfo)disk.Backing;
            _deviceName = backingInfo.DeviceName;
            _lunUuid = backingInfo.LunUuid;
         }
         else if (disk.Backing is VirtualDiskRawDiskVer2BackingInfo)
         {
            _deviceName = ((VirtualDiskRawDiskVer2BackingInfo)disk.Backing).DeviceName;
         }
      }
   }
}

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
   internal class FlatHardDiskImpl : HardDiskImpl, FlatHardDiskInterop
   {
      readonly VirtualDiskStorageFormat _storageFormat;

      public VirtualDiskStorageFormat StorageFormat
      {
         [DebuggerStepThrough]
         get { return _storageFormat; }
      }

      /// <summary>
      /// The format starts as Thick and changes only when the backing says otherwise. A backing
      /// that is neither flat version keeps Thick.
      /// </summary>
      internal FlatHardDiskImpl(VirtualDisk disk, string parentId, VimClient client)
         : base(disk, parentId, client)
      {
         _storageFormat = VirtualDiskStorageFormat.Thick;
         var backing = disk.Backing;
         if (backing is VirtualDiskFlatVer1BackingInfo)
         {
            // Version 1 backings only tell split or not. Split gives Thick2GB, and a null or false
            // flag keeps Thick.
            if (((VirtualDiskFlatVer1BackingInfo)backing).Split != null)
            {
               if (((VirtualDiskFlatVer1BackingInfo)backing).Split.Value)
               {
                  _storageFormat = VirtualDiskStorageFormat.Thick2GB;
               }
            }
         }
         else if (backing is VirtualDiskFlatVer2BackingInfo)
         {
            // Missing flags count as false, so a version 2 backing with no flags set gives Thick.
            bool split = ((VirtualDiskFlatVer2BackingInfo)backing).Split ?? false;
            bool thinProvisioned = ((VirtualDiskFlatVer2BackingInfo)backing).ThinProvisioned ?? false;
            bool eagerlyScrub = ((VirtualDiskFlatVer2BackingInfo)backing).EagerlyScrub ?? false;
            // Split with thin gives Thin2GB and split without thin gives Thick2GB. Unsplit with thin
            // gives Thin, then EagerlyScrub picks EagerZeroedThick, else Thick. Thin wins over
            // EagerlyScrub.
            if (split)
            {
               _storageFormat = thinProvisioned ? VirtualDiskStorageFormat.Thin2GB : VirtualDiskStorageFormat.Thick2GB;
            }
            else
            {
               _storageFormat = thinProvisioned ? VirtualDiskStorageFormat.Thin : (
                  eagerlyScrub ? VirtualDiskStorageFormat.EagerZeroedThick : VirtualDiskStorageFormat.Thick);
            }
         }
      }

      /// <summary>
      /// Builds a disk from given values with no backing, so the format is taken as passed.
      /// </summary>
      internal FlatHardDiskImpl(string uid, string name, string parentId, PersistencePolicy persistence, 
                                DiskType diskType, string filename, long capacityKB, 
                                VirtualDiskStorageFormat storageFormat, VimClient client)
         : base(uid, name, parentId, persistence, diskType, filename, capacityKB, client)
      {
         _storageFormat = storageFormat;
      }
   }
}

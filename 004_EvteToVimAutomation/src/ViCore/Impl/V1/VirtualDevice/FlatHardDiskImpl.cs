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
      /// The format starts as Zeroed and changes only when the backing says otherwise. A backing
      /// that is neither flat version keeps Zeroed.
      /// </summary>
      internal FlatHardDiskImpl(VirtualDisk disk, string parentId, VimClient client)
         : base(disk, parentId, client)
      {
         _storageFormat = VirtualDiskStorageFormat.Zeroed;
         var backing = disk.Backing;
         if (backing is VirtualDiskFlatVer1BackingInfo)
         {
            // Version 1 backings only tell split or not. Split gives Thick, and a null or false
            // flag keeps Zeroed.
            if (((VirtualDiskFlatVer1BackingInfo)backing).Split != null)
            {
               if (((VirtualDiskFlatVer1BackingInfo)backing).Split.Value)
               {
                  _storageFormat = VirtualDiskStorageFormat.Thick;
               }
            }
         }
         else if (backing is VirtualDiskFlatVer2BackingInfo)
         {
            // Missing flags count as false, so a version 2 backing with no flags set gives Zeroed.
            bool split = ((VirtualDiskFlatVer2BackingInfo)backing).Split ?? false;
            bool thinProvisioned = ((VirtualDiskFlatVer2BackingInfo)backing).ThinProvisioned ?? false;
            bool eagerlyScrub = ((VirtualDiskFlatVer2BackingInfo)backing).EagerlyScrub ?? false;
            // Split with thin gives Delta and split without thin gives Thick. Unsplit with thin
            // gives Thin, then EagerlyScrub picks Eagerzeroedthick, else Zeroed. Thin wins over
            // EagerlyScrub.
            if (split)
            {
               _storageFormat = thinProvisioned ? VirtualDiskStorageFormat.Delta : VirtualDiskStorageFormat.Thick;
            }
            else
            {
               _storageFormat = thinProvisioned ? VirtualDiskStorageFormat.Thin : (
                  eagerlyScrub ? VirtualDiskStorageFormat.Eagerzeroedthick : VirtualDiskStorageFormat.Zeroed);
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

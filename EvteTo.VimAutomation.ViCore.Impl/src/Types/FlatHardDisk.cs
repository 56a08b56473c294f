using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Flat disks add only their storage format to HardDisk.
   /// </summary>
   public interface FlatHardDisk : HardDisk
   {
      // The format of the virtual disk
      VirtualDiskStorageFormat StorageFormat { get; }
   }
}

using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// CapacityKB is in kilobytes, so 10 GB is 10485760. Filename uses datastore path syntax.
   /// </summary>
   public interface HardDisk : VirtualDevice
   {
      // Persistence policy represents the disk modes for the disk that is used for persisting
      // changes made to a virtual machine disk when snapshots are used.
      PersistencePolicy Persistence { get; }

      // The type of backing this device has.
      DiskType DiskType { get; }

      // VM Absolute File path. This path has datastore syntax.
      string Filename { get; }

      // Capacity of this virtual disk in KB.
      long CapacityKB { get; }
   }
}

/*
 * Common hard disk view over VirtualDeviceImpl, giving persistence policy, disk type, backing file
 * name and capacity in KB. FlatHardDiskImpl and RawHardDiskImpl both extend it.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface HardDiskImpl
      : Types.HardDisk, VirtualDeviceImpl
   {
      PersistencePolicy Persistence { get; }

      DiskType DiskType { get; }

      string Filename { get; }

      long CapacityKB { get; }
   }
}

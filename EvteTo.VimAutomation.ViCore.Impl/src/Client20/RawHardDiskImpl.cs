/*
 * Hard disk view that adds the device name and SCSI canonical name of a raw disk to HardDiskImpl.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface RawHardDiskImpl
      : Types.RawHardDisk, HardDiskImpl
   {
      string DeviceName { get; }

      string ScsiCanonicalName { get; }
   }
}

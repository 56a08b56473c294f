/*
 * Read-only view of a virtual floppy drive that adds an image path, a host device and a remote
 * device to VirtualDeviceImpl.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface FloppyDriveImpl
      : Types.FloppyDrive, VirtualDeviceImpl
   {
      string FloppyImagePath { get; }

      string HostDevice { get; }

      string RemoteDevice { get; }
   }
}

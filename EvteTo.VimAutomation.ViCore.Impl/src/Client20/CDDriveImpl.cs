/*
 * Read-only view of a virtual CD drive that adds ISO path, host device and remote device strings
 * to the VirtualDeviceImpl members.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.Sdk.Types.V1;
namespace EvteTo.VimAutomation.Client20
{
   public interface CDDriveImpl
      : Types.CDDrive, VirtualDeviceImpl
   {
      string IsoPath { get; }

      string HostDevice { get; }

      string RemoteDevice { get; }
   }
}

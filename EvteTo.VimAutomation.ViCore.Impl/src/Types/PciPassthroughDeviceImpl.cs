/*
 * Joins the public PciPassthroughDevice contract with Client20.PassThroughDeviceImpl and
 * redeclares the PCI members: device, vendor and class IDs, bus, slot, function and state.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.Types
{
   public interface PciPassthroughDeviceImpl : PciPassthroughDevice,
                                               Client20.PassThroughDeviceImpl
   {
      int Bus { get; }
      int ClassId { get; }
      int DeviceId { get; }
      int Function { get; }
      int Slot { get; }
      PciPassthroughDeviceState State { get; }
      int VendorId { get; }
   }
}

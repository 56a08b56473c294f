using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// PCI address is Bus, Slot and Function; DeviceId and VendorId identify the hardware.
   /// </summary>
   public interface PciPassthroughDevice : PassThroughDevice
   {
      /// <summary>
      /// Device ID.
      /// </summary>
      int DeviceId { get; }

      /// <summary>
      /// Vendor ID.
      /// </summary>
      int VendorId { get; }

      /// <summary>
      /// Device class.
      /// </summary>
      int ClassId { get; }

      /// <summary>
      /// PCI bus number.
      /// </summary>
      int Bus { get; }

      /// <summary>
      /// Slot number.
      /// </summary>
      int Slot { get; }

      /// <summary>
      /// Function number.
      /// </summary>
      int Function { get; }

      /// <summary>
      /// Indicator whether the device is in use.
      /// </summary>
      PciPassthroughDeviceState State { get; }
   }
}

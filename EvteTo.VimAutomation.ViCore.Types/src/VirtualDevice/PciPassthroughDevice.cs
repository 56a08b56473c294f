namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice {
   /// <summary>
   /// Represents a PciPassthrough device attached to a virtual machine.
   /// </summary>
   public interface PciPassthroughDevice : PassThroughDevice {
      /// <summary>
      /// Gets the device Id of the Pci Device.
      /// </summary>
      int DeviceId { get; }

      /// <summary>
      /// Gets the vendor Id of the Pci Device.
      /// </summary>
      int VendorId { get; }

      /// <summary>
      /// Gets the class Id of the Pci Device.
      /// </summary>
      int ClassId { get; }

      /// <summary>
      /// Gets the bus number of the Pci Device.
      /// </summary>
      int Bus { get; }

      /// <summary>
      /// Gets the slot number of the Pci Device.
      /// </summary>
      int Slot { get; }

      /// <summary>
      /// Gets the function number of the Pci Device.
      /// </summary>
      int Function { get; }

      /// <summary>
      /// Gets the state of the Pci Device.
      /// </summary>
      PciPassthroughDeviceState State { get; }
   }

   /// <summary>
   /// State of the Pci Device.
   /// </summary>
   public enum PciPassthroughDeviceState {
      /// <summary>
      /// Pci device is enabled.
      /// </summary>
      Enabled,

      /// <summary>
      /// Pci device is active. 
      /// </summary>
      Active,

      /// <summary>
      /// The host needs a reboot for the Pci device state to take effect.
      /// </summary>
      NeedsHostReboot,
   }
}

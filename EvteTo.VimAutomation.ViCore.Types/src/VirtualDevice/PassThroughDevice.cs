using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
   /// <summary>
   /// Represents a Passthrough type device attached to a virtual machine.
   /// </summary>
   public interface PassThroughDevice : VIObjectCore, ExtensionData, NamedObject
   {
      /// <summary>
      /// Gets the key of the PassThrough device.
      /// </summary>
      int? Key { get; }

      /// <summary>
      /// Gets the name of the PassThrough device.
      /// </summary>
      new string Name { get; }

      /// <summary>
      /// Gets the vendor name of the PassThrough device.
      /// </summary>
      string VendorName { get; }

      /// <summary>
      /// Gets the VMId of the virtual machine that the Passthrough device belongs to.
      /// </summary>
      string VMId { get; }

      /// <summary>
      /// Gets the virtual machine that the Passthrough device belongs to.
      /// </summary>
      VirtualMachine VM { get; }

      /// <summary>
      /// Gets the VMHostId of the host that the Passthrough device belongs to.
      /// </summary>
      string VMHostId { get; }

      /// <summary>
      /// Gets the host that the Passthrough device belongs to.
      /// </summary>
      VMHost VMHost { get; }
   }

   /// <summary>
   /// The types of passthrough devices.
   /// </summary>
   public enum PassthroughDeviceType {
       /// <summary>
       /// Selects devices that implement PciPassthroughDevice, with PCI bus, slot and function.
       /// </summary>
       Pci,

       /// <summary>
       /// Selects devices that implement ScsiPassthroughDevice, identified by controller key and
       /// unit number.
       /// </summary>
       Scsi
   }
}

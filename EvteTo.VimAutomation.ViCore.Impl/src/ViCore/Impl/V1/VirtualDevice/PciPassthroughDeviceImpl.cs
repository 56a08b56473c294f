/*
 * Extends the passthrough device with PCI-specific values: bus, slot, function, the device, vendor
 * and class ids, the state, and two internal identifiers. Every field added here is readonly and
 * set once in the constructor. VM, host and key handling come unchanged from the base type, which
 * also holds the passthrough info as its extension data.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   using EvteTo.Vim;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;

   public class PciPassthroughDeviceImpl : PassThroughDeviceImpl, PciPassthroughDeviceInterop
   {
      private readonly int _bus;
      private readonly int _classId;
      private readonly int _deviceId;
      private readonly int _function;
      private readonly int _slot;
      private readonly Types.V1.VirtualDevice.PciPassthroughDeviceState _state;
      private readonly int _vendorId;
      private readonly string _systemId;
      private readonly string _id;

      public int Bus
      {
         get { return _bus; }
      }

      public int ClassId
      {
         get { return _classId; }
      }

      public int DeviceId
      {
         get { return _deviceId; }
      }

      public int Function
      {
         get { return _function; }
      }

      public int Slot
      {
         get { return _slot; }
      }

      public EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.PciPassthroughDeviceState State
      {
         get { return _state; }
      }

      public int VendorId
      {
         get { return _vendorId; }
      }

      internal string SystemId
      {
         get { return _systemId; }
      }

      internal string Id
      {
         get { return _id; }
      }

      /// <summary>
      /// The extension data is typed as the PCI passthrough info here, but the base stores it as a
      /// plain object.
      /// </summary>
      internal PciPassthroughDeviceImpl(
         string id,
         string name,
         string vendorName,
         int deviceId,
         int vendorId,
         int classId,
         int bus,
         int slot,
         int function,
         Types.V1.VirtualDevice.PciPassthroughDeviceState state,
         string systemId,
         string vmId,
         string vmHostId,
         int? key,
         VIAutomation client,
         VirtualMachinePciPassthroughInfo extensionData)
         : base(name, vendorName, vmId, vmHostId, key, client, extensionData)
      {
         _id = id;
         _deviceId = deviceId;
         _vendorId = vendorId;
         _classId = classId;
         _bus = bus;
         _slot = slot;
         _function = function;
         _state = state;
         _systemId = systemId;
      }

      /// <summary>
      /// Shallow copy: the copy has its own id, key and PCI fields but shares the client, the
      /// extension data and any VM or host already cached. Base setters such as VMId can therefore
      /// be changed on the copy without touching the original.
      /// </summary>
      internal PciPassthroughDeviceImpl Clone()
      {
         return (PciPassthroughDeviceImpl)MemberwiseClone();
      }
   }
}

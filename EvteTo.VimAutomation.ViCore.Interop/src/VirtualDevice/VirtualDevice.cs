/*
 * Interop interfaces for virtual devices; none adds members except ScsiControllerInterop.Key.
 * Drives, disks, adapters and USB devices derive from VirtualDeviceInterop, and the passthrough
 * devices from PassThroughDeviceInterop instead.
 */
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice
{
   public interface CDDriveInterop : CDDrive, VirtualDeviceInterop
   {
   }

   public interface FlatHardDiskInterop : FlatHardDisk, HardDiskInterop
   {
   }

   public interface FloppyDriveInterop : FloppyDrive, VirtualDeviceInterop
   {
   }

   public interface HardDiskInterop : HardDisk, VirtualDeviceInterop
   {
   }

   public interface NetworkAdapterInterop : NetworkAdapter, VirtualDeviceInterop
   {
   }

   public interface PassThroughDeviceInterop : PassThroughDevice, ExtensionData, VIObjectCoreInterop
   {
   }

   public interface PciPassthroughDeviceInterop : PciPassthroughDevice, PassThroughDeviceInterop
   {
   }

   public interface ScsiControllerInterop : ScsiController, VirtualControllerInterop
   {
      /// <summary>
      /// Among these interfaces Key appears only here, and only as a getter.
      /// </summary>
      int Key { get; }
   }

   public interface ScsiPassthroughDeviceInterop : ScsiPassthroughDevice, PassThroughDeviceInterop
   {
   }

   public interface UsbDeviceInterop : UsbDevice, VirtualDeviceInterop
   {
   }

   public interface VirtualControllerInterop : VirtualDeviceInterop
   {
   }

   /// <summary>
   /// Fully qualified because inside this namespace the bare name VirtualDevice resolves to the
   /// enclosing namespace rather than the type.
   /// </summary>
   public interface VirtualDeviceInterop : EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice.VirtualDevice, VIObjectInterop, ExtensionData
   {
   }
}

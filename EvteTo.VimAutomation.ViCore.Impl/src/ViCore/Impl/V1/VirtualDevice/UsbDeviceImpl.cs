/*
 * Wraps a virtual USB device as a generic device of kind "UsbDevice". It adds no data of its own,
 * so all behaviour comes from the base class.
 */
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice
{
   /// <summary>
   /// UsbDevice property implementation.
   /// </summary>
   internal class UsbDeviceImpl : VirtualDeviceImpl, UsbDeviceInterop
   {
      internal UsbDeviceImpl(VirtualUSB virtualUSB, string parentId, VimClient client)
         : base(virtualUSB, parentId, "UsbDevice", client)
      { }
   }
}

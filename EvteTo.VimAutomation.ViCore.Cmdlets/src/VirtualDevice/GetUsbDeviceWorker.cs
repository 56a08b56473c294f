/*
 * Lists the USB devices of one connection's virtual machines: DoWork turns the batch into Uids,
 * makes one service lookup filtered by the name and id arrays given to the constructor, and writes
 * each returned device to the output.
 */
using System.Collections.Generic;

using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.VirtualDevice
{
	public class GetUsbDeviceWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;

      public GetUsbDeviceWorker(
         ThreadSafeList outputSink,
         string connectionId,
         List<VIObjectCoreInterop> moList,
         string[] name,
         string[] id
         )
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         List<string> vmMoList = new List<string>();
         // Each element is cast to VIObjectInterop by the foreach, so an element of another type
         // throws InvalidCastException and no lookup is made.
         foreach (VIObjectInterop obj in moList)
            vmMoList.Add(obj.Uid);

         try
         {
            var usbDevices = Client.VirtualDeviceService.GetVirtualUsbDevice(vmMoList, null, _name, _id);
            foreach (VirtualDeviceInterop usb in usbDevices)
               WriteOutput(usb);
         }
         catch (VimException exc)
         {
            // A VimException is passed to the shared error service and ends this batch; any other
            // exception propagates.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(exc);  
         }
         
         // Returns null, as no task is started by this worker.
         return null;
      }
   }
}

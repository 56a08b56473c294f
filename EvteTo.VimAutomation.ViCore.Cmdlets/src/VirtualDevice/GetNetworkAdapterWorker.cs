/*
 * Lists the network adapters of one connection's virtual machines: DoWork reduces the batch to
 * Uids, makes a single service lookup filtered by the name and id arrays captured at construction,
 * and writes each returned record out.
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
   public class GetNetworkAdapterWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;
      
      public GetNetworkAdapterWorker(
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
         // The foreach casts each element to VIObjectInterop, so an element of any other type
         // throws InvalidCastException before the lookup is made.
         foreach (VIObjectInterop obj in moList)
            vmMoList.Add(obj.Uid);

         try
         {
            var nicRecords = Client.VirtualDeviceService.GetVirtualNetworkAdapter(vmMoList, null, _name, _id);
            foreach (VirtualDeviceInterop nic in nicRecords)
               WriteOutput(nic);
         }
         catch (VimException exc)
         {
            // A VimException is handed to the shared error service and ends this batch; other
            // exception types propagate to the caller.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(exc);  
         }
         
         // No task is started here, so null is returned instead of a task list.
         return null;
      }
   }
}

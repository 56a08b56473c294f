/*
 * Fetches the network configuration of each host in the list for one connection and writes it out,
 * one host at a time.
 */
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   public class GetVmHostNetworkWorker : CmdletWorker
   {
      public GetVmHostNetworkWorker(
         ThreadSafeList outputSink,
         string connectionId,
         List<VIObjectCoreInterop> moList) 
         : base(outputSink, connectionId, moList)
      {
      }

      protected override List<Task> DoWork(List<VIObjectCoreInterop> moList)
      {
         // The list passes through NullToDefault and is downcast to hosts; a VimException for one
         // host goes to the error service, so the remaining hosts are still processed.
         var vmHostList = CommonUtil.DowncastList<VIObjectCoreInterop, VMHostInterop>(CommonUtil.NullToDefault(moList));
         foreach (var vmHost in vmHostList)
         {
            try
            {
               var result = Client.VirtualNetworkService.GetVmHostNetwork(vmHost);
               WriteOutput(result);
            }
            catch (VimException e)
            {
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
            }
         }
         // No tasks are produced, so null is returned.
         return null;
      }
   }
}

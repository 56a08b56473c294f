/*
 * Queries the NTP servers of each host in the list for one connection and writes each result out.
 */
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

using Task = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   public class GetVMHostNtpServerWorker : CmdletWorker
   {
      public GetVMHostNtpServerWorker(ThreadSafeList outputSink,
         string connectionId,
         List<VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
      }

      protected override List<Task> DoWork(List<VIObjectCoreInterop> moList)
      {
         foreach (var mo in moList)
         {
            // Each object is cast directly to VMHostInterop, so the list must hold only hosts; a
            // VimException for one host goes to the error service and the loop continues.
            var vmHost = (VMHostInterop)mo;
            try
            {
               var result = Client.SystemManagementService.GetVmHostNtpServer(vmHost);
               WriteOutput(result, true);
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

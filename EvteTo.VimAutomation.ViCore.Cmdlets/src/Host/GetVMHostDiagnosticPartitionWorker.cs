/*
 * For each host in the list, asks the storage service for its diagnostic partitions, passing the
 * All flag on, and writes them as output. A VimException on one host goes to the error service, so
 * the remaining hosts are still queried.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host
{
   public class GetVMHostDiagnosticPartitionWorker : CmdletWorker
   {
      private readonly bool _all;

      public GetVMHostDiagnosticPartitionWorker(ThreadSafeList outputSink,
         string connectionId,
         List<VIObjectCoreInterop> moList,
         bool all)
         : base(outputSink, connectionId, moList)
      {
         _all = all;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         foreach (VMHostInterop host in moList)
         {
            try
            {
               WriteOutput(Client.StorageService.GetVmHostDiagnosticPartition(host, _all), true);
            }
            catch (VimException ex)
            {
               // The error is handled here instead of rethrown, so one failing host does not end
               // the loop.
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
         }
         // Returns null because this worker makes no server tasks.
         return null;
      }
   }
}

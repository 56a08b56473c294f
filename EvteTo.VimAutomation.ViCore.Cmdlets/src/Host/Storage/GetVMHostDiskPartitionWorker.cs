/*
 * Worker that finds host disk partitions and writes them to an output sink, optionally filtered by
 * Id patterns. With no input list it walks every host in the inventory, skips hosts that are not
 * Connected or in Maintenance, and collects the host disks behind each host's SCSI LUNs. With an
 * input list, each item is treated as a host disk. For each disk, RetrieveAndWriteResult gets the
 * partitions, keeps those whose Id or Uid matches any pattern, and sends VimExceptions to the
 * error service so that other disks are still handled.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands.Host.Storage
{
   public class GetVMHostDiskPartitionWorker
      : Util10Ps.BaseCmdlet.CmdletWorker
   {
      /// <summary>
      /// Patterns for Id or Uid; null turns off filtering, so every partition is written.
      /// </summary>
      private string[] _id;

      /// <summary>
      /// The sink, connection id and managed-object list go to CmdletWorker; only the id patterns
      /// are kept here.
      /// </summary>
      public GetVMHostDiskPartitionWorker(Sdk.Util10.ThreadSafeList outputSink,
         string connectionId,
         string[] id,
         List<VIObjectCoreInterop> moList)
         : base(outputSink, connectionId, moList)
      {
         _id = id;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // Only null starts the full inventory scan; an empty, non-null list takes the else branch
         // and writes nothing.
         if (moList == null)
         {
            // If the user did not specify any specific disks, get all disks
            var hosts = Client.InventoryService.GetVMHost();
            foreach (var vmhost in hosts)
            {
               // a host can only have LUNs or disks visible when its state is
               // CONNECTED or MAINTENANCE, so fail silently if it is not already
               // connected.
               if (((VMHostInterop)vmhost).State == VMHostState.Connected ||
                  ((VMHostInterop)vmhost).State == VMHostState.Maintenance)
               {
                  // Every SCSI LUN of a usable host is fetched, and each one is expanded into host
                  // disks below.
                  var scsiLuns = Client.StorageService.GetScsiLun(vmhost, null, null, null);
                  foreach (var scsiLun in scsiLuns)
                  {
                     var vmHostDisks = Client.StorageService.GetVMHostDisk(scsiLun);
                     foreach (var vmHostDisk in vmHostDisks)
                     {
                        RetrieveAndWriteResult(Client, vmHostDisk);
                     }
                  }
               }
            }
         }
         else
         {
            // Retrieve partitions for the specified disks
            foreach (var vmHostDisk in moList)
            {
               // Input items must be VMHostDiskInterop; the cast fails for any other type.
               RetrieveAndWriteResult(Client, (VMHostDiskInterop)vmHostDisk);
            }
         }
         // Returns null rather than a list, because partitions go straight to the sink and no
         // tasks are made.
         return null;
      }

      private void RetrieveAndWriteResult(VIAutomation client, VMHostDiskInterop disk)
      {
         try
         {
            // The matchers are rebuilt from _id on every disk call.
            var matchers = CommonUtil.CreateMatcher(_id);

            foreach (var partition in client.StorageService.GetVMHostDiskPartition(disk))
            {
               // Filter result by the Id or the Uid of the partition.
               if (_id == null || CommonUtil.MatchAny(matchers, partition.Id) || CommonUtil.MatchAny(matchers, ((VIObjectCoreInterop)partition).Uid))
               {
                  // Writes the partition to the worker's output sink, not directly to the
                  // pipeline.
                  WriteOutput(partition);
               }
            }
         }
         catch (VimException e)
         {
            // The error is handed off rather than rethrown, so partitions written before the
            // failure stay written and the next disk is still handled.
            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
         }
      }
   }
}

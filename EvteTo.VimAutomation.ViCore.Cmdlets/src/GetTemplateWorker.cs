/*
 * Looks up templates for one connection and writes each one found to the output sink. DoWork first
 * sorts the piped-in objects into container filters and storage-resource filters. It then reads a
 * template stream from the inventory service, either by id or by name within those filters. No
 * tasks are produced; results leave only through WriteOutput.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetTemplateWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      readonly string[] _name;
      readonly string[] _id;
      readonly bool _noRecursion;

      public GetTemplateWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name, string[] id, bool noRecursion)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _noRecursion = noRecursion;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         var containersList = new List<VIContainerInterop>();
         var locationsList = new List<StorageResourceInterop>();
         if (moList != null)
         {
            foreach (var item in moList)
            {
               // Items that are neither containers nor storage resources are dropped without
               // notice, so they neither narrow nor fail the query.
               if (item is VIContainerInterop)
                  containersList.Add((VIContainerInterop)item);
               else if (item is StorageResourceInterop)
                  locationsList.Add((StorageResourceInterop)item);
            }
         }

         // Ids take priority: when any are given, the names and both filter lists are ignored.
         if (!_id.IsEmpty())
         {
            // The scope sets ManagedObjectNotFound as the collected error type only for the id
            // lookup and is disposed when the loop ends.
            using (new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
            {
               // An id lookup always requests recursion, whatever the NoRecursion switch says.
               foreach (var template in Client.InventoryService.GetTemplateStream(_id, null, null, null, true))
                  WriteOutput(template);
            }
         }
         else
            foreach (var template in Client.InventoryService.GetTemplateStream(null, _name, containersList, locationsList, !_noRecursion))
               WriteOutput(template);

         // Returns null because each template has already been written directly rather than
         // produced by a task.
         return null;
      }
   }
}

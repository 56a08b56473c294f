/*
 * Per-connection worker for Get-Inventory that streams inventory items into the output sink, using
 * the same ID-first choice as GetFolderWorker but with no type filter. Non-empty IDs select items
 * by ID inside a scope that collects ManagedObjectNotFound errors. Otherwise names and containers
 * drive a search that recurses unless NoRecursion was set.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetInventoryWorker : CmdletWorker
   {
      /// <summary>
      /// These fields are protected, unlike the private ones in GetFolderWorker, so a subclass can
      /// read the captured filters.
      /// </summary>
      protected readonly string[] _name;
      protected readonly string[] _id;
      protected readonly bool _noRecursion;

      public GetInventoryWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name, string[] id, bool noRecursion )
        : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _noRecursion = noRecursion;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // The container list is built before the branch even though only the search branch uses
         // it. A null moList is first replaced by NullToDefault.
         var refs = CommonUtil.NullToDefault(moList).DowncastList<VIObjectCoreInterop, VIContainerInterop>();

         if (!CommonUtil.IsEmpty(_id))
         {
            using (var invocationContext = new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
            {
               // The recurse flag is fixed at true for ID lookup, so NoRecursion has no effect
               // when IDs are given.
               var inventoryList = Client.InventoryService.GetInventoryStream(_id, null, null, true);
               foreach (var inv in inventoryList)
               {
                  WriteOutput(inv);
               }
            }
         }
         else
         {
            // Negating _noRecursion makes the search recursive by default; only an explicit
            // NoRecursion limits it to the containers' direct contents.
            var inventoryList = Client.InventoryService.GetInventoryStream(null, _name, refs, !_noRecursion);
            foreach (var inv in inventoryList)
            {
               WriteOutput(inv);
            }
         }

         // doing nothing as API operation is complete
         return null;
      }
   }
}

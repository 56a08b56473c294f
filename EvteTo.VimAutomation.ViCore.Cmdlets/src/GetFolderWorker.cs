/*
 * Per-connection worker for Get-Folder that streams folders from the inventory service to the
 * output sink. Given non-empty IDs, it looks up only those IDs, inside an error callback scope
 * that collects ManagedObjectNotFound errors. Otherwise it searches under the passed containers by
 * name and type.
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
   public class GetFolderWorker : CmdletWorker
   {
      private readonly string[] _name;
      private readonly string[] _id;
      private readonly bool _noRecursion;
      private readonly FolderType[] _typeFilter;

      public GetFolderWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name, string[] id, bool noRecursion, FolderType[] type)
        : base(outputSink, connectionId, moList)
        {
            _name = name;
            _typeFilter = type;
            _id = id;
            _noRecursion = noRecursion;
         }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         if (!CommonUtil.IsEmpty(_id))
         {
            // Enumeration of the stream happens inside the using block, so not-found errors raised
            // while folders are read still fall within the scope.
            using (var invocationContext = new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
            {
               // Name, containers and type are null and the recurse flag is fixed at true, so only
               // the IDs select folders.
               var folderList = Client.InventoryService.GetFolderStream(_id, null, null, true, null);
               foreach (var folder in folderList)
               {
                  WriteOutput(folder);
               }
            }
         }
         else
         {
            // NullToDefault replaces a null moList before the downcast. The recurse flag is the
            // NoRecursion switch negated, so setting NoRecursion sends false.
            var folderList = Client.InventoryService.GetFolderStream(null, _name, CommonUtil.NullToDefault(moList).DowncastList<VIObjectCoreInterop, VIContainerInterop>(), !_noRecursion, _typeFilter);
            foreach (var folder in folderList)
            {
               WriteOutput(folder);
            }
         }

         // doing nothing as API operation is complete
         return null;
      }
   }
}

/*
 * Finds vApps through the inventory service and writes each one to the output sink, passing true
 * as WriteOutput's second argument. The piped-in objects become the containers that bound a name
 * search. An id search ignores those containers and always recurses.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetVAppWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      readonly string[] _name;
      readonly string[] _id;
      readonly bool _noRecursion;

      public GetVAppWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name, string[] id, bool noRecursion)
         : base(outputSink, connectionId, moList)
      {
         _name = name;
         _id = id;
         _noRecursion = noRecursion;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         // With no piped objects the container filter is null rather than an empty list, and it is
         // passed on as null to the name search.
         var containersList = moList == null ? null : moList.DowncastList<VIObjectCoreInterop, VIContainerInterop>();

         // Ids win over names: a non-empty id list skips both the name and the container filter.
         if (!_id.IsEmpty())
         {
            // ManagedObjectNotFound is set as the collected error type only while the id stream is
            // read.
            using (new ErrorCallbackScope(new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
            {
               foreach (var vApp in Client.InventoryService.GetVAppStream(_id, null, null, true))
                  WriteOutput(vApp, true);
            }
         }
         else
            foreach (var vApp in Client.InventoryService.GetVAppStream(null, _name, containersList, !_noRecursion))
               WriteOutput(vApp, true);
         // Returns null because the vApps are written directly rather than produced by tasks.
         return null;
      }
   }
}

/*
 * Looks up virtual machines for one connection and writes each result through WriteOutput. The
 * incoming object list is first reduced to containers, datastores, datastore clusters and
 * distributed switches. When ids or persistent ids are given, the lookup uses only those ids;
 * otherwise it uses names and the reduced location list. No tasks are returned.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using VM = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetVMWorker : EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.CmdletWorker
   {
      /// <summary>
      /// These filters are fixed when the worker is constructed and are only read in DoWork.
      /// </summary>
      private readonly string[] _name;
      private readonly string[] _persistentIdList;
      private readonly string[] _id;
      private readonly bool _noRecursion;

      public GetVMWorker(ThreadSafeList outputSink, string connectionId, List<VIObjectCoreInterop> moList, string[] name
            , string[] persistentIdList, string[] id, bool noRecursion)
         : base (outputSink, connectionId, moList)
      {
         _name = name;
         _persistentIdList = persistentIdList;
         _id = id;
         _noRecursion = noRecursion;
      }
      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList)
      {
         var vcMoList = new List<VIObjectCore>();
         List<VIObjectInterop> moListForTemplate = null;

         

         if (moList != null)
         {
            foreach (VIObjectInterop mo in moList)
            {
               // Objects of any other type in moList are dropped without an error and do not limit
               // the search.
               if (mo is VIContainer || mo is EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.Datastore
                  || mo is EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.DistributedSwitch
                  || mo is EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement.DatastoreCluster)
               {
                  vcMoList.Add((VIObjectCore)mo);
               }
            }

            // If moList is null, this step is skipped and moListForTemplate stays null, so the
            // name search has no location filter.
            moListForTemplate =
               MoHelper.ConvertToVersion<VIObjectInterop>(
                  vcMoList.NullToDefault());
         }
         
         // If either id list has entries, it takes precedence: _name, the location list and
         // _noRecursion are all ignored.
         if ( !_id.IsEmpty() || !_persistentIdList.IsEmpty())
         {
            // The scope sets its callback to collect ManagedObjectNotFound errors for the duration
            // of the id lookup.
            using (var scope = new ErrorCallbackScope( new StandardErrorCallback().SetCollectedType(typeof(ManagedObjectNotFound))))
            {
               var outputs = Client.InventoryService.GetVMStream(_id,_persistentIdList,null,null,true);
               foreach (var vm in outputs)
               {
                  WriteOutput(vm);
               }
            }
         }
         else
         {
            // Recursion is the inverse of NoRecursion, so by default the search includes child
            // containers.
            var outputs = Client.InventoryService.GetVMStream(null, null, _name, moListForTemplate, !_noRecursion);
            foreach (var vm in outputs)
            {
               WriteOutput(vm);
            }
         }
         // Results are written directly as they stream in, so there are no tasks to hand back.
         return null;
      }

   }
}

/*
 * Fetches advanced settings for each inventory item handed to this worker on one connection. It
 * passes every item in turn through a type check and then a settings query, and writes the results
 * to the shared output. Each item has its own try block, so a VimException from one item goes to
 * the error service and the loop goes on with the next item.
 */
#region Using directives

using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

#endregion

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   public class GetAdvancedSettingWorker : CmdletWorker
   {
      /// <summary>
      /// The setting names to query. One array is shared by every item in the list.
      /// </summary>
      private readonly string[] _name;

      public GetAdvancedSettingWorker(ThreadSafeList outputSink,
                                      string connectionId,
                                      List<VIObjectCoreInterop> moList,
                                      string [] name) : base(outputSink, connectionId, moList) {
         _name = name;
      }

      protected override List<TaskInterop> DoWork(List<VIObjectCoreInterop> moList) {
         
         foreach (VIObjectInterop item in moList) {
            try {
               // Throws for an unsupported item before any server call is made, so that item is
               // skipped and reported like a query failure.
               TryValidateParameters(item);

               WriteOutput(Client.SystemManagementService.GetAdvancedSetting(item, _name), true);
            }
            catch(Sdk.Types.V1.ErrorHandling.VimException.VimException ex){
               CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }
         }

         // Returns null because no task objects are produced.
         return null;
      }

      private void TryValidateParameters(VIObjectInterop item) {
         // Accepts clusters, servers, datastore clusters, hosts and virtual machines. Any other
         // object, for example a folder, raises a client-side InvalidArgument exception built from
         // a resource key, which the caller's catch turns into a per-item error.
         if (!(item is ClusterInterop ||
               item is VIServerInterop ||
               item is DatastoreClusterInterop ||
               item is Types.V1.Inventory.VMHost ||
               item is Types.V1.Inventory.VirtualMachine)) {
            throw ExceptionHelper.CreateClientSideException("Core_GetAdvancedSetting_TryValidateTypeParameter_InvalidEntityType", ErrorCategory.InvalidArgument, null, null, typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService, null);
         }
      }
   }
}

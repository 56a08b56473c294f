/*
 * Finds datastores as a lazy stream and changes a datastore's name, storage I/O control settings
 * and maintenance mode through the server client. GetDatastoreStream picks its root entities
 * (every datacenter, or each given object mapped to a type name), hands each root to the API 4
 * overload or to GetDatastoreBatch, then chains name, id and refresh filters and caches each
 * datastore as it is yielded. SetDatastore renames, then updates storage I/O control, then returns
 * a fresh lazy datastore after clearing cached datastores. Entering maintenance mode calls the
 * server, wraps its task, and then either reports DRS faults, reports recommendations that need
 * approval, applies them in a client-side task, or wraps the server task so it yields a lazy
 * datastore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Storage;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using Datastore = EvteTo.Vim.Datastore;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Provides storage-related utility methods.
   /// </summary>
   public partial class StorageServiceImpl : StorageService
   {
      /// <summary>
      /// Client that supplies the connectivity, cache, task, error and managed-object services;
      /// every server call and cache change in this class goes through it.
      /// </summary>
      private readonly VimClient _client;

      private const string PATH_SWITCHING_COMMANDS_COUNT_FIELD = "Disk.SPCmdsToSwitch";
      private const string PATH_SWITCHING_BLOCKS_COUNT_FIELD = "Disk.SPBlksToSwitch";

      /// <summary>
      /// Creates a StorageServiceImpl object.
      /// </summary>
      /// <param name="client">Reference to the VimClient object which created this instance.</param>
      public StorageServiceImpl(VimClient client)
      {
         _client = client;
      }

      /// <summary>
      /// Drains GetDatastoreStream into an array, so the filters, the optional refresh and the
      /// cache writes all run before this returns, not when the caller enumerates.
      /// </summary>
      public DatastoreInterop[] GetDatastore(
         IList<VIObjectCoreInterop> objectList,
         IList<string> nameList,
         string[] idList,
         bool refresh)
      {
         return CommonUtil.CollectStreamToArray(GetDatastoreStream(objectList, nameList, idList, refresh));
      }

      /// <summary>
      /// Iterator method: none of its body, including the API check and the datacenter list read,
      /// runs until the caller first enumerates the result. A null or empty objectList means every
      /// datacenter is a root; a null nameList and an empty idList each skip their filter.
      /// </summary>
      public IEnumerable<DatastoreInterop> GetDatastoreStream(
         IList<VIObjectCoreInterop> objectList,
         IList<string> nameList,
         string[] idList,
         bool refresh)
      {
         // Swapping in an empty list sends the null case down the all-datacenters branch below.
         if (objectList == null)
         {
            objectList = new List<VIObjectCoreInterop>();
         }

         // Prepare the list which will contain the datastores that are returned.
         var uniqueDatastoreList = new Dictionary<string, DatastoreInterop>();

         // Check to see if the API version is 4.0 or greater.
         var api40Supported = _client.ConnectivityService.IsApiVersionSupported(4);

         // Built up step by step as a chain of lazy streams, so the filters and the refresh only
         // act on items as they are pulled.
         IEnumerable<DatastoreInterop> datastoreStream;

         // Prepare the list of all the datastores.
         var datacenterList = _client.DatastoreService.GetDatacenterDatastoreList();

         // Find datastores for the specified root entities.
         if (objectList.Count == 0)
         {
            // Maps root id to type name; assigning through the indexer means a repeated datacenter
            // id overwrites its entry rather than throwing.
            var rootIdTypeList = new Dictionary<string, string>();
            foreach (
               var aDatacenter in
                  datacenterList.Values)
            {
               // Every datacenter becomes a root typed as a datacenter, so two datacenters give a
               // two-entry map covering the whole inventory in one call.
               rootIdTypeList[aDatacenter.Id] = DatacenterImpl.ClassInfo.TypeName;
            }

            // Servers with API 4 or later use the overload that takes the root map first; older
            // servers use the batch lookup. Both share uniqueDatastoreList.
            if (api40Supported)
            {
               datastoreStream = GetDatastore(rootIdTypeList, datacenterList, uniqueDatastoreList);
            }
            else
            {
               datastoreStream= GetDatastoreBatch(datacenterList, rootIdTypeList, uniqueDatastoreList);
            }
         }
         else
         {
            // Explicit roots are handled one at a time by the overload below, with the same
            // uniqueDatastoreList shared across all of them.
            datastoreStream = GetDatastore(objectList, uniqueDatastoreList, datacenterList);
         }

         if (nameList != null)
         {
            // nameList is only checked for null, so an empty name list still passes through
            // FilterStream, while the id filter below is skipped when idList is empty.
            datastoreStream = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(datastoreStream, "Name", nameList);
         }

         if (!CommonUtil.IsEmpty(idList))
         {
            datastoreStream = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(datastoreStream, "Id", idList);
         }

         if (refresh)
         {
            // Applied after the name and id filters, so only datastores that passed them are read
            // again from the server.
            datastoreStream = RefreshDatastoreStream(datastoreStream, objectList, nameList);
         }

         // Add to MoCache and yield return
         foreach (var datastore in datastoreStream)
         {
            // The object cached and yielded is the last one in the chain, so with refresh set it
            // is the freshly read datastore, keyed by its Id.
            _client.MoCacheService.AddToCache(datastore.Id, datastore);
            yield return datastore;
         }
      }

      /// <summary>
      /// Builds a separate one-entry root map for each object and yields that root's datastores
      /// before moving to the next root, so the output keeps the order of objectList.
      /// uniqueDatastoreList is shared across every root.
      /// </summary>
      private IEnumerable<DatastoreInterop> GetDatastore(
         IList<VIObjectCoreInterop> objectList,
         Dictionary<String, DatastoreInterop> uniqueDatastoreList,
         Dictionary<string, VIObjectInterop> datacenterList)
      {
         // Check to see if the API version is 4.0 or greater.
         var api40Supported = _client.ConnectivityService.IsApiVersionSupported(4);

         // Find datastores for the specified root entities.
         foreach (var root in objectList)
         {
            // A new map per root, so each lookup call sees exactly one root.
            var rootIdTypeList = new Dictionary<string, string>();

            // typeless root entity.
            String typeName = null;
            // Every element must be a VIObjectInterop; for any other type this cast throws
            // InvalidCastException before a type is chosen.
            var id = ((VIObjectInterop) root).Id;
            // The first matching type wins. Because the cast above has already succeeded, the last
            // branch always matches, so typeName is never left null and any other object is looked
            // up as a datacenter.
            if (root is VirtualMachineInterop)
            {
               typeName = VirtualMachineImpl.ClassInfo.TypeName;
            }
            else if (root is VMHostInterop)
            {
               typeName = VMHostImpl.ClassInfo.TypeName;
            }
            else if (root is DatacenterInterop)
            {
               typeName = DatacenterImpl.ClassInfo.TypeName;
            }
            else if (root is ClusterInterop)
            {
               typeName = ClusterImpl.ClassInfo.TypeName;
            }
            else if (root is FolderInterop)
            {
               typeName = FolderImpl.ClassInfo.TypeName;
            }
            else if (root is DatastoreCluster)
            {
               typeName = DatastoreClusterImpl.ClassInfo.TypeName;
            }
            else if (root is VIObjectInterop)
            {
               typeName = DatacenterImpl.ClassInfo.TypeName;
            }

            // Add cannot clash here because the map was just created empty.
            rootIdTypeList.Add(id, typeName);

            // rootId supplied.
            IEnumerable<DatastoreInterop> datastoreListInternal;
            // Same version check as in GetDatastoreStream: API 4 or later uses the root-map
            // overload, older servers the batch lookup.
            if (api40Supported)
            {
               datastoreListInternal = GetDatastore(rootIdTypeList, datacenterList, uniqueDatastoreList);
            }
            else
            {
               datastoreListInternal = GetDatastoreBatch(datacenterList, rootIdTypeList, uniqueDatastoreList);
            }

            // Flattens each root's results into the single stream returned to GetDatastoreStream.
            foreach (var datastore in datastoreListInternal)
            {
               yield return datastore;
            }
         }
      }

      /// <summary>
      /// Reset StorageIOControlEnabled and CongestionThreshold values for datastores from Datastore list.
      /// </summary>
      /// <param name="datastoreList">List of datastore objs.</param>
      /// <param name="objectList">List of datacenter folders.</param>
      /// <param name="nameList">List of datastore names.</param>
      /// <returns></returns>
      private IEnumerable<DatastoreInterop> RefreshDatastoreStream(IEnumerable<DatastoreInterop> datastoreList,
         IList<VIObjectCoreInterop> objectList,
         IList<string> nameList)
      {
         // Reads each datastore again by its datacenter id and its own id, one server read per
         // item, keeping the input order. objectList and nameList are not used here.
         foreach (var item in datastoreList)
         {
            // A fresh read of the datastore carries the current storage I/O control values.
            yield return GetDatastore(item.DatacenterId, item.Id);
         }
      }

      /// <summary>
      /// Turns one property-collector result into a datastore: the property set becomes a
      /// dictionary, and the entry found in datacenterList supplies the datacenter id passed to
      /// DatastoreImpl.Create along with extentionData.
      /// </summary>
      private  DatastoreInterop CreateDatastoreFromContent(ObjectContent content, Dictionary<String, VIObjectInterop> datacenterList, Datastore extentionData)
      {
          var datastorePropDict = MoGetterHelper.ExtractProperties(content.PropSet);

          VIObjectInterop datacenter;
          datacenterList.TryGetValue(InteropHelper.ConvertToStringId(content.Obj), out datacenter);

          var newDatastore = DatastoreImpl.Create(content.Obj, _client, datastorePropDict, extentionData, datacenter.Id);

          return newDatastore;
      }

      /// <summary>
      /// An empty or null name skips the rename. A failed rename is reported as an error without
      /// throwing, so the storage I/O control update still runs. The result is a new lazy
      /// datastore, not the one passed in.
      /// </summary>
      public DatastoreInterop SetDatastore(DatastoreInterop datastore, string name,
                                      bool? storageIOControlEnabled, int? congestionThresholdMillisecond)
      {
         // Every server call in this method goes through this view, which is built from the
         // datastore's managed object reference.
         var datastoreView = new Datastore(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(datastore.Id));

         if (!string.IsNullOrEmpty(name))
         {
            try
            {
               // Servers with API 4.0 or later use Rename; older ones use RenameDatastore. Both
               // receive the name after EncodeDatastoreName.
               if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
               {
                  datastoreView.Rename(EncodeDatastoreName(name));
               }
               else
               {
                  datastoreView.RenameDatastore(EncodeDatastoreName(name));
               }
            }
            catch (Exception e)
            {
               // The server fault is converted and passed to ProcessError instead of being thrown,
               // so control falls through to the settings update below.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  (VimException)_client.ErrorService.ConvertRawServerException(
                     "Client20_StorageServiceImpl_SetDatastore_ViError", e));
            }
         }
         
         // Uses the requested name when one was given, otherwise the datastore's current name.
         // Null values for the two settings are passed through unchanged.
         UpdateDatastoreStorageIOControlSettings(datastoreView,
            string.IsNullOrEmpty(name) ? datastore.Name : name,
            storageIOControlEnabled,
            congestionThresholdMillisecond);

         // Clears cached datastores and returns a lazy object built only from the Uid, so later
         // reads show the new name and settings.
         return CreateSmartLazyDatastoreObject(datastore);
      }

      /// <summary>
      /// maintenanceMode must have a value: calling .Value on a null bool? throws
      /// InvalidOperationException before any server call is made.
      /// </summary>
      public TaskInterop SetDatastoreMaintenanceMode(DatastoreInterop datastore, bool? maintenanceMode, bool? evacuateAutomatically, bool isRequestedAsync)
      {
         var datastoreView = new Datastore(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(datastore.Id));

         var datastoreMaintenanceModeTask = SetDatastoreMaintenanceMode(datastore,
                                                                        datastoreView,
                                                                        maintenanceMode.Value,
                                                                        evacuateAutomatically,
                                                                        isRequestedAsync);

         return datastoreMaintenanceModeTask;
      }

      /// <summary>
      /// Maps server summary fields to DatastoreState. Being inaccessible outranks maintenance, so
      /// accessible=false gives Unavailable whatever the mode. A null or empty mode gives
      /// Available. "inMaintenance" gives Maintenance, "enteringMaintenance" gives
      /// EnteringMaintenance, and "normal" or any other value gives Available.
      /// </summary>
      internal static DatastoreState GetDatastoreState(string maintenanceMode, bool accessible)
      {
          var state = DatastoreState.Available;

          if (!accessible)
          {
              state = DatastoreState.Unavailable;
              return state;
          }

          if (string.IsNullOrEmpty(maintenanceMode))
          {
              return state;
          }

          var typedState = CommonUtil.ConvertEnumNameBased<DatastoreSummaryMaintenanceModeState>(maintenanceMode);
          switch (typedState)
          {
              case DatastoreSummaryMaintenanceModeState.inMaintenance:
              {
                  state = DatastoreState.Maintenance;
                  break;
              }
              case DatastoreSummaryMaintenanceModeState.enteringMaintenance:
              {
                  state = DatastoreState.EnteringMaintenance;
                  break;
              }
              case DatastoreSummaryMaintenanceModeState.normal:
              default:
              {
                  state = DatastoreState.Available;
                  break;
              }
          }
          return state;
      }

      /// <summary>
      /// Returns an object of the same datastore kind that holds only the Uid, after clearing every
      /// cached datastore so that a later read fetches new values.
      /// </summary>
      private DatastoreInterop CreateSmartLazyDatastoreObject(DatastoreInterop datastore)
      {
         DatastoreInterop newDatastore;
         // The cached datastore holds the old values.
         _client.MoCacheService.InvalidateCacheByType(typeof(DatastoreInterop));
         // NAS and VMFS datastores keep their specific type; any other kind becomes a plain
         // DatastoreImpl.
         if (datastore is NasDatastoreInterop)
         {
            newDatastore = new NasDatastoreImpl(datastore.Uid);
         }
         else if (datastore is VmfsDatastoreInterop)
         {
            newDatastore = new VmfsDatastoreImpl(datastore.Uid);
         }
         else
         {
            newDatastore = new DatastoreImpl(datastore.Uid);
         }

         return newDatastore;
      }

      /// <summary>
      /// true starts the enter path, which may also evacuate; false starts the exit path, where
      /// evacuateAutomatically plays no part.
      /// </summary>
      private TaskInterop SetDatastoreMaintenanceMode(DatastoreInterop datastore,
                                    Datastore datastoreView,
                                    bool maintenanceMode,
                                    bool? evacuateAutomatically,
                                    bool isRequestedAsync)
      {
         TaskInterop task = null;

         if (maintenanceMode)
         {
            task = DatastoreEnterMaintenanceMode(datastore, datastoreView, evacuateAutomatically, isRequestedAsync);
         }
         else
         {
            task = DatastoreExitMaintenanceMode(datastore, datastoreView, isRequestedAsync);
         }

         return task;
      }

      /// <summary>
      /// Unlike the rename in SetDatastore, a failure of the server call is converted and thrown,
      /// so no task is created. On success the result's task reference becomes a task object
      /// carrying the cmdlet name and the async flag. The result is then handled as DRS faults or
      /// as recommendations.
      /// </summary>
      private TaskInterop DatastoreEnterMaintenanceMode(DatastoreInterop datastore,
                                    Datastore datastoreView,
                                    bool? evacuateAutomatically,
                                    bool isRequestedAsync)
      {
         StoragePlacementResult maintenanceModeResult;
         try
         {
            // Invoke the method
            maintenanceModeResult = datastoreView.DatastoreEnterMaintenanceMode();
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_StorageServiceImpl_SetDatastoreMaintenanceMode_ViError", e);
         }

         // The server task reference is turned into a Uid of type "Task" and looked up through the
         // task service.
         var enterMaintenanceModeTask = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(maintenanceModeResult.Task, "Task"),
                                                                        new CmdletTaskInfoImpl(
                                                                           CmdletTaskNameListViCore.SET_DATASTORE_ENTER_MAINTENANCE_MODE,
                                                                           isRequestedAsync));

         // A DRS fault takes priority: recommendations are not looked at when one is present.
         if (maintenanceModeResult.DrsFault != null)
         {
            enterMaintenanceModeTask = ProcessEnterMaintenanceModeSdrsFaults(datastore,
                                                                             enterMaintenanceModeTask, 
                                                                             maintenanceModeResult, 
                                                                             evacuateAutomatically,
                                                                             isRequestedAsync);
         }
         else
         {
            enterMaintenanceModeTask = ProcessEnterMaintenanceModeRecommendations(datastore,
                                                                                  enterMaintenanceModeTask,
                                                                                  maintenanceModeResult,
                                                                                  evacuateAutomatically,
                                                                                  isRequestedAsync);
         }

         return enterMaintenanceModeTask;
      }

      /// <summary>
      /// Reports the fault's root reason and then each per-VM fault, all without throwing. If none
      /// of these was reported, it reports a generic fault naming the datastore. In synchronous
      /// mode with evacuateAutomatically null or true, the server task is stopped; when it is
      /// false, or in async mode, the task is left running. The same server task object is always
      /// returned.
      /// </summary>
      private TaskInterop ProcessEnterMaintenanceModeSdrsFaults(DatastoreInterop datastore, 
                                                                TaskInterop enterMaintenanceModeTask, 
                                                                StoragePlacementResult maintenanceModeResult,
                                                                bool? evacuateAutomatically,
                                                                bool isRequestedAsync)
      {
         // Set by either the reason or any per-VM fault; it decides whether the generic fallback
         // below is reported.
         var drsFaultReported = false;

         // First report root level return exception
         if (!string.IsNullOrEmpty(maintenanceModeResult.DrsFault.Reason))
         {
            var reasonOfFailure = ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_DatastoreEnterMaintenanceMode_DrsFaultReason",
               ErrorCategory.InvalidArgument,
               null,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               maintenanceModeResult.DrsFault.Reason);

            CoreServiceFactory.CoreService.ErrorService.ProcessError(reasonOfFailure);
            drsFaultReported = true;
         }

         // check if there are detailed faults in the result then loop and report them
         if (maintenanceModeResult.DrsFault.FaultsByVm != null)
         {
            // Both the per-VM list and each VM's fault array may be null and are checked before
            // looping; every fault found is reported separately.
            foreach (var fbvm in
               maintenanceModeResult.DrsFault.FaultsByVm)
            {
               if (fbvm.Fault != null)
               {
                  foreach (var fault in fbvm.Fault)
                  {
                     var drsFault = _client.ErrorService.CreateException(
                        "Client20_StorageServiceImpl_DatastoreEnterMaintenanceMode_VmDrsFault", ErrorCategory.InvalidOperation,
                        fault);
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(drsFault);
                     drsFaultReported = true;
                  }
               }
            }
         }

         // If no fault was reported above, report a generic one
         if (!drsFaultReported)
         {
            // Reached when there was no reason text and no per-VM faults, for example when
            // FaultsByVm is null.
            VimException drsFault = ExceptionHelper.CreateClientSideException(
               "Client20_StorageServiceImpl_DatastoreEnterMaintenanceMode_DrsFaultError",
               ErrorCategory.InvalidArgument,
               null,
               null,
               typeof(ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               datastore.Name);
            CoreServiceFactory.CoreService.ErrorService.ProcessError(drsFault);
         }

         // Example: synchronous with evacuateAutomatically null stops the task; synchronous with
         // false leaves it running; async never stops it.
         if (!isRequestedAsync)
         {
            if (!evacuateAutomatically.HasValue || evacuateAutomatically.Value)
            { 
               _client.TaskService.StopTask(enterMaintenanceModeTask);
            }
         }

         return enterMaintenanceModeTask;
      }

      /// <summary>
      /// With recommendations: async plus evacuate true, or synchronous plus evacuate true, applies
      /// them in a client-side task. Synchronous with evacuate null stops the server task, reports
      /// the recommendations and returns that stopped task. Every other case, including having no
      /// recommendations, wraps the server task in a client-side task.
      /// </summary>
      private TaskInterop ProcessEnterMaintenanceModeRecommendations(DatastoreInterop datastore,
                                                                     TaskInterop enterMaintenanceModeTask,
                                                                     StoragePlacementResult maintenanceModeResult,
                                                                     bool? evacuateAutomatically,
                                                                     bool isRequestedAsync)
      {
         // Null means no outcome chosen yet; the check further down then builds the default
         // wrapper task.
         TaskInterop continuationTask = null;

         // There are recommendations so evaluate how the request should be handled depending on its nature and manner.
         if (maintenanceModeResult.Recommendations != null && maintenanceModeResult.Recommendations.Length > 0)
         {
            if (isRequestedAsync)
            {
               if (evacuateAutomatically.HasValue && evacuateAutomatically.Value)
               {
                  continuationTask = ApplyEnterMaintenanceModeSdrsRecommendation(datastore,
                                                                                 enterMaintenanceModeTask,
                                                                                 maintenanceModeResult);
               }
            }
            else
            {
               if (evacuateAutomatically.HasValue)
               {
                  if (evacuateAutomatically.Value)
                  {
                     continuationTask = ApplyEnterMaintenanceModeSdrsRecommendation(datastore,
                                                                                    enterMaintenanceModeTask,
                                                                                    maintenanceModeResult);
                  }
               }
               else
               {
                  // Setting the stopped server task as the result keeps the default wrapper from
                  // being built, so the caller gets the stopped task itself.
                  continuationTask = enterMaintenanceModeTask;

                  // Report the need to approve recommendations
                  _client.TaskService.StopTask(enterMaintenanceModeTask);
                  ReportEnterMaintenanceModeRecomendations(datastore, maintenanceModeResult);
               }
            }
         }
         
         if (continuationTask == null)
         {
            // Builds a client-side task around the server task whose delegate returns a fresh lazy
            // datastore from CreateSmartLazyDatastoreObject, which also clears cached datastores.
            continuationTask = ClientSideTaskImpl.Run((string)null,
                                                      enterMaintenanceModeTask,
                                                      (double?)null,
                                                      (task, obj) =>
                                                      {
                                                         return CreateSmartLazyDatastoreObject(datastore);
                                                      });
         }

         return continuationTask;
      }

      /// <summary>
      /// Builds a multi-line list of the recommendations and reports it, with the datastore name,
      /// as one error that is not thrown. A migration action lists its VM and destination; any
      /// other action lists the reason, key and target; a recommendation without actions gets a
      /// single line with its reason and key.
      /// </summary>
      private void ReportEnterMaintenanceModeRecomendations(DatastoreInterop datastore, 
                                                             StoragePlacementResult maintenanceModeResult)
      {
         var recommendations = new StringBuilder();
         // The leading empty line makes the list start on its own line inside the message.
         // Example: one recommendation with two migration actions gives an empty line followed by
         // two action lines.
         recommendations.AppendLine();
         foreach (var recommendation in maintenanceModeResult.Recommendations)
         {
            if(recommendation.Action != null)
            {
               foreach (var clusterAction in recommendation.Action)
               {
                  if (clusterAction is StorageMigrationAction)
                  {
                     recommendations.AppendLine(
                         string.Format(
                             Strings
                        .Client20_StorageServiceImpl_DatastoreEnterMaintenanceMode_MigrationRecommendationAction,
                             ((StorageMigrationAction)clusterAction).Vm.ToString(),
                             ((StorageMigrationAction)clusterAction).Destination.ToString()));
                  }
                  else
                  {
                     recommendations.AppendLine(
                        string.Format(
                            Strings
                    .Client20_StorageServiceImpl_DatastoreEnterMaintenanceMode_GenericRecommendationAction,
                        recommendation.ReasonText,
                        recommendation.Key,
                        clusterAction.Target.ToString()));
                  }

               }
            } 
            else
            {
               recommendations.AppendLine(
                  string.Format(
                      Strings.Client20_StorageServiceImpl_DatastoreEnterMaintenanceMode_Recommendation,
                      recommendation.ReasonText, recommendation.Key));
            }
         }

         VimException recommendationsFound = ExceptionHelper.CreateClientSideException(
            "Client20_StorageServiceImpl_DatastoreEnterMaintenanceMode_ApplyRecommendations",
            ErrorCategory.InvalidArgument,
            null,
            null,
            typeof(ViError),
            ResourceHelper.ResourceService,
            _client.ConnectionId,
            datastore.Name,
            recommendations.ToString());

         CoreServiceFactory.CoreService.ErrorService.ProcessError(recommendationsFound);
      }

      /// <summary>
      /// Collects every recommendation key before building the task, so the delegate applies them
      /// all in a single call. The client-side task has no parent task. Its result is a lazy
      /// datastore on success, or null when applying fails.
      /// </summary>
      private TaskInterop ApplyEnterMaintenanceModeSdrsRecommendation(DatastoreInterop datastore,
                                                                            TaskInterop enterMaintenanceModeTask, 
                                                                            StoragePlacementResult maintenanceModeResult)
      {
         var recommendationKeyList = new List<string>();
         foreach (var rec in maintenanceModeResult.Recommendations)
         {
            recommendationKeyList.Add(rec.Key);
         }
         return
            ClientSideTaskImpl.Run((string)null,
                                   (TaskInterop)null,
                                   (double?)null,
                                   (task, taskResult) =>
                                   {
                                      // Records whether applying failed, which decides between
                                      // stopping the server task and waiting for it.
                                      var abortive = false;
                                      DatastoreInterop lazyObj = null;

                                      ((ClientSideTaskImpl)task).SetPercentComplete(enterMaintenanceModeTask.PercentComplete);

                                      try
                                      {
                                         // Only a VimException is caught here; any other exception
                                         // leaves the delegate without the server task being
                                         // stopped.
                                         ApplySdrsRecommendation(recommendationKeyList.ToArray());
                                      }
                                      catch (VimException e)
                                      {
                                         abortive = true;
                                         CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                                      }

                                      if (abortive)
                                      {
                                         // On failure the server task is stopped and no datastore
                                         // is returned, so the task result stays null.
                                         _client.TaskService.StopTask(enterMaintenanceModeTask);
                                      }
                                      else
                                      {
                                         // Waits for the server task while copying its progress
                                         // into the client-side task. VimException results marked
                                         // for the screen are reported through the error service,
                                         // because the task service, not the caller, is driving
                                         // this server task.
                                         _client.TaskService.WaitForTask(enterMaintenanceModeTask,
                                                                         (serverTask, result, writeResultToScreen) =>
                                                                         {
                                                                            ((ClientSideTaskImpl)task).SetPercentComplete(serverTask.PercentComplete);

                                                                            // We have to manually report the info messages on the
                                                                            // server tasks because we are triggerring it with the
                                                                            // task service
                                                                            if (writeResultToScreen &&
                                                                                result is VimException)
                                                                            {
                                                                               CoreServiceFactory.CoreService.
                                                                                  ErrorService.ProcessError(
                                                                                  (VimException) result);
                                                                            }
                                                                         });

                                         // Built only after the wait finishes, so the cached
                                         // datastores are cleared once the server task has run.
                                         lazyObj = CreateSmartLazyDatastoreObject(datastore);
                                      }
                                      return lazyObj;
                                   });
      }
    }
}

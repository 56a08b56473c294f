/*
 * Implements the datacenter, cluster, template, event and inventory-move operations of the
 * inventory service on top of the connected client held in _client. Operations typically check
 * connectivity or validate their container argument, then build a Vim view from a managed object
 * reference converted from an interop id and call the server. Server failures caught around those
 * calls are converted into client exceptions by the error service. Server tasks are wrapped as
 * TaskInterop objects by the task service, together with a cmdlet task-info description. Cluster
 * and template lookups are lazy streams built by ContainerGetter and narrowed by further filters,
 * and events are paged from a server-side collector that is destroyed when reading ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Task;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using EvteTo.Vim;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Implements the service for inventory operations in VI.
   /// </summary>
   public partial class InventoryServiceImpl : InventoryService
   {
      #region Datacenter

      /// <summary>
      /// See <see cref="InventoryService.MoveDatacenter"/>
      /// </summary>
      public TaskInterop MoveDatacenter(DatacenterInterop datacenter, VIContainerInterop destination,
         bool isRequestedAsync)
      {
         // Fails early when the client has no live connection, before any server object is created
         // or compared.
         _client.ConnectivityService.TryVerifyIsConnected();

         // The move datacenter MOB function doesn't work cross server. In order to avoid confusing errors
         // the CmdLet send its own error.
         if (!datacenter.Client.Equals(_client) || !destination.Client.Equals(_client))
         {
            // The datacenter itself is passed as the error's target object, and the message takes
            // no format arguments.
            throw ExceptionHelper.CreateClientSideException("Client20_InventoryServiceImpl_MoveDatacenter_CrossServerDatacenterMove",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, datacenter, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError), ResourceHelper.ResourceService,
               _client.ConnectionId, new object[0]);
         }

         // Rejects destinations that cannot hold a datacenter, so the server is only asked for
         // moves into a valid parent.
         SharedParameterHelper.TryValidateDatacenterParentContainer(destination);

         // The destination is addressed as a Folder view built from its id, because the move is
         // issued as a folder operation that pulls the datacenter into it.
         var destinationContainerViewBase =
             new Vim.Folder(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(destination.Id));

         CmdletTaskInfoProvider infoProvider = null;
         TaskInterop moveTask;

         try
         {
            // Starts the server-side move and gets back only a task reference, so the move itself
            // completes on the server.
            ManagedObjectReference moveTaskMoref = destinationContainerViewBase.MoveIntoFolder_Task(new[] { InteropHelper.ConvertToMoRef(datacenter.Id) });

            // The task info is supplied as a factory that ignores its argument and describes the
            // move by name, async flag, the single moved datacenter and the destination.
            infoProvider = x =>
               new MoveTaskInfoImpl(CmdletTaskNameListViCore.MOVE_DATACENTER,
                  isRequestedAsync,
                  new[] {datacenter}, destination);

            // The task reference is turned into a uid of type Task so the task service can look it
            // up and attach the move description.
            moveTask = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(moveTaskMoref, "Task"),
                                                       infoProvider);
         }
         catch (Exception e)
         {
            // Any exception raised while starting the move or looking up its task is converted
            // with the move-specific message key.
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_InventoryServiceImpl_MoveDatacenter_ViError",
               e);
         }

         // Wraps the server task in a client-side task whose completion step re-reads the
         // datacenter by its id, so the task's result is the datacenter as fetched after the move.
         return ClientSideTaskImpl.Run(null, moveTask, null,
            (task, state) => _client.MoService.GetMoById<DatacenterInterop>(datacenter.Id));
      }

      /// <summary>
      /// See <see cref="InventoryService.NewDatacenter"/>
      /// </summary>
      public DatacenterInterop NewDatacenter(VIContainerInterop parentContainer, string name)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // Validation runs before the folder view is built, so an invalid parent never reaches the
         // server.
         SharedParameterHelper.TryValidateDatacenterParentContainer(parentContainer);
         var parentContainerViewBase = new Vim.Folder(_client.ConnectivityService.ViNetClient,
                                                      InteropHelper.ConvertToMoRef(parentContainer.Id));
         try
         {
            // CreateDatacenter returns the new object's reference directly rather than a task, so
            // this method returns only once the datacenter exists.
            var newDatacenterMoref = parentContainerViewBase.CreateDatacenter(name);

            // The returned object is identified by a distinguished name appended under the
            // connection id, with relative name type Datacenter and the string form of the new
            // reference.
            return new DatacenterImpl(Sdk.Types.V1.DistinguishedName.AppendRdn(_client.ConnectionId, "Datacenter",
                                                                  InteropHelper.ConvertToStringId(newDatacenterMoref)));
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_InventoryServiceImpl_NewDatacenter_ViError",
               e);
         }
      }

      /// <summary>
      /// See <see cref="InventoryService.RemoveDatacenter"/>
      /// </summary>
      public TaskInterop RemoveDatacenter(DatacenterInterop datacenter, bool isRequestedAsync)
      {
         // Removal is delegated to the shared managed-object removal, which receives the task
         // description as a factory that ignores its argument.
         CmdletTaskInfoProvider infoProvider = x => new CmdletTaskInfoImpl(
                                                            CmdletTaskNameListViCore.REMOVE_DATACENTER,
                                                            isRequestedAsync);

         return _client.MoService.Remove(datacenter, infoProvider);
      }

      /// <summary>
      /// See <see cref="InventoryService.SetDatacenter"/>
      /// </summary>
      public TaskInterop SetDatacenter(DatacenterInterop datacenter, string newName, bool isRequestedAsync)
      {
         // A Datacenter view over the given id is the target of the rename. No validation or
         // connectivity check runs first in this method.
         var datacenterView =
            new Datacenter(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(datacenter.Id));

         try
         {
            // The new name is encoded by the shared VI name encoder before it is sent, and the
            // rename runs as a server task.
            var renameTaskMoref = datacenterView.Rename_Task(MoServiceImpl.EncodeViName(newName));
            // Unlike the move, task info is passed as an instance, and the task is returned
            // directly without a client-side continuation.
            return
               _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(renameTaskMoref,
                                                                            "Task"),
                                                new CmdletTaskInfoImpl(CmdletTaskNameListViCore.SET_DATACENTER,
                                                                       isRequestedAsync));
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_InventoryServiceImpl_SetDatacenter_ViError",
               e);
         }
      }

      #endregion

      #region Cluster

      /// <summary>
      /// See <see cref="InventoryService.GetCluster(string[],string[],System.Collections.Generic.List{VIContainerInterop},bool,VMHostInterop[],VirtualMachineInterop[])"/>
      /// </summary>
      public List<ClusterInterop> GetCluster(string[] id, string[] name, List<VIContainerInterop> containers,
                                             bool recurse, VMHostInterop[] host, VirtualMachineInterop[] vm)
      {
         // Collects the whole stream into a list, so every query and filter has run before this
         // returns.
         return GetClusterStream(id, name, containers, recurse, host, vm).CollectStreamToList();
      }

      /// <summary>
      /// See <see cref="InventoryService.GetClusterStream(string[],string[],System.Collections.Generic.List{VIContainerInterop},bool,VMHostInterop[],VirtualMachineInterop[])"/>
      /// </summary>
      public IEnumerable<ClusterInterop> GetClusterStream(string[] id, string[] name, List<VIContainerInterop> containers,
                                             bool recurse, VMHostInterop[] host, VirtualMachineInterop[] vm)
      {
         // Connectivity is checked when this method is called, because it is not an iterator. The
         // type mapping below limits the getter to the cluster managed class.
         _client.ConnectivityService.TryVerifyIsConnected();

         // The first step is to get all the clusters.
         IEnumerable<ClusterInterop> result =
            new ContainerGetter<ClusterInterop>().Get(
               _client, containers.UpcastList<VIContainerInterop, VIObjectInterop>(),
               recurse, id, name,
               new Dictionary<Type, ManagedClassInfo> { { ClusterImpl.ClassInfo.Type, ClusterImpl.ClassInfo } });

         // If a host was specified, filter the clusters in which that host resides.
         if (host != null)
         {
            // A null host array means no host filter. A non-null array, even an empty one, is
            // handed to the filter.
            result = ApplyHostFilter(result, host);
         }

         // If a vm was specified, filter the clusters in which that vm resides.
         if (vm != null)
         {
            // Filters are chained on the same sequence, so when both host and vm are given, a
            // cluster must pass both.
            result = ApplyVmFilter(result, vm);
         }

         return result;
      }

      /// <summary>
      /// See <see cref="InventoryService.GetClusterDasAdvancedInfo"/>
      /// </summary>
      internal ClusterDasAdvancedRuntimeInfo GetClusterDasAdvancedInfo(string clusterId)
      {
         var vimClient = _client.ConnectivityService.ViNetClient;
         // The cluster is addressed as a ClusterComputeResource view built from its id.
         var ccrView = new ClusterComputeResource(vimClient, InteropHelper.ConvertToMoRef(clusterId));
         ClusterDasAdvancedRuntimeInfo dasInfo = null;
         try
         {
            dasInfo = ccrView.RetrieveDasAdvancedRuntimeInfo();
         }
         catch (Sdk.Types.V1.ErrorHandling.VimException.VimException sdkEx)
         {
            // Only SDK VimException failures are converted with this key; other exceptions
            // propagate unchanged.
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_InventoryService_GetClusterDasAdvancedInfo_ServerError", sdkEx);
         }
         return dasInfo;
      }

      #endregion

      #region Template

      /// <summary>
      /// See <see cref="InventoryService.GetTemplate(string[],string[],System.Collections.Generic.List{VIContainerInterop},bool)"/>
      /// </summary>
      public List<TemplateInterop> GetTemplate(string[] id, string[] name,
                                               List<VIContainerInterop> containers, bool recurse)
      {
         // Passes null for datastores, so only the containers and the id and name criteria drive
         // the search.
         return GetTemplateStream(id, name, containers, null, recurse).CollectStreamToList();
      }

      /// <summary>
      /// See <see cref="InventoryService.GetTemplateStream(string[],string[],System.Collections.Generic.List{VIContainerInterop},System.Collections.Generic.List{StorageResourceInterop},bool)"/>
      /// </summary>
      public IEnumerable<TemplateInterop> GetTemplateStream(string[] id, string[] name,
         List<VIContainerInterop> containers, List<StorageResourceInterop> datastores,
         bool recurse)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // Only a datastore cluster entry turns on pod handling; ordinary datastores are handled
         // by the getter alone.
         bool hasStoragePodDatastoreFilter = !datastores.IsEmpty()
                                             && datastores.Exists(interop => interop is DatastoreClusterInterop);

         if (hasStoragePodDatastoreFilter)
         {
            // Storage-pod filtering needs server API 5.0 or later, and this check fails before any
            // query is made.
            _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);
         }

         // Restricts every getter call below to the template managed class.
         var typeMapping =
            new Dictionary<Type, ManagedClassInfo> { { TemplateImpl.ClassInfo.Type, TemplateImpl.ClassInfo } };

         IEnumerable<TemplateInterop> result;

         // With both lists non-empty the result is the intersection of the two searches, and with
         // only containers the containers are searched. Otherwise the datastore list is the search
         // root, including when both lists are empty.
         if (!containers.IsEmpty() && !datastores.IsEmpty())
         {
            result = GetTemplatesByContainerAndDatastore(id, name, containers, datastores, recurse, typeMapping);
         }
         else if (!containers.IsEmpty())
         {
            result = new ContainerGetter<TemplateInterop>().Get(_client,
               containers.UpcastList<VIContainerInterop, VIObjectInterop>(),
               recurse, id, name, typeMapping);
         }
         else
         {
            result = new ContainerGetter<TemplateInterop>().Get(_client,
               datastores.UpcastList<StorageResourceInterop, VIObjectInterop>(),
               recurse, id, name, typeMapping);
         }

         // After the getter runs, templates are additionally kept only if they match one of the
         // listed pods.
         if (hasStoragePodDatastoreFilter)
         {
            result = FilterTemplatesByStorageResources(result, datastores);
         }

         return result;
      }

      /// <summary>
      /// As an iterator this runs lazily: the pod views are fetched on first enumeration, then
      /// templates are yielded in stream order.
      /// </summary>
      private IEnumerable<TemplateInterop> FilterTemplatesByStorageResources(IEnumerable<TemplateInterop> templateStream, List<StorageResourceInterop> datastores)
      {
         var storagePodView = GetStoragePodViews(datastores);
         foreach (var template in templateStream)
         {
            // A template is kept once when one of its datastores is a member of one of the pods.
            if (storagePodView.Exists(atom => StorageServiceImpl.MatchVM(atom, template.Id)))
            {
               yield return template;
            }
         }
      }

      /// <summary>
      /// Builds refreshed StoragePod views for the datastore-cluster entries only, ignoring plain
      /// datastores. For example, a list of two datastores and one pod yields one view, or none if
      /// that pod is no longer found.
      /// </summary>
      private List<StoragePod> GetStoragePodViews(List<StorageResourceInterop> datastores)
         {
            var result = new List<StoragePod>();
            foreach (var storageResource in datastores)
            {
               var pod = storageResource as DatastoreClusterInterop;
               if (pod != null)
               {
                  var podView = new StoragePod(_client.ConnectivityService.ViNetClient,
                                               InteropHelper.ConvertToMoRef(pod.Id));
                  try
                  {
                     // The pod's data is fetched before it is added, so a pod that fails to load
                     // never reaches the matcher.
                     podView.UpdateViewData();
                     result.Add(podView);
                  }
                  catch (Exception e)
                  {
                     var vimEx =
                        _client.ErrorService.ConvertRawServerException(
                           "Client20_InventoryServiceImpl_GetStoragePodViews_ViError",
                           e);

                     // Only the not-found case is tolerated. Every other failure is rethrown as
                     // converted with this method's message key.
                     if (vimEx is Types.V1.ErrorHandling.ManagedObjectNotFound)
                     {
                        // No use to throw in this situation
                        // If we have a cmdlet which parameter is a collection of objects.
                        // there is no guarantee that all of them are valid.
                        // Those objects which are present when we get the collection the first time
                        // could be later removed. In such cases lib users should take action on missing 
                        // items in the collection.
                        continue;
                     }

                     throw vimEx;
                  }
               }
            }
            return result;
         }
      /// <summary>
      /// Intersects the two searches: container results are materialized into a list, then
      /// datastore results are streamed and kept when Contains finds an equal template. Output
      /// follows the datastore search order, e.g. container hits A, B, C and datastore hits C, D, A
      /// give C then A.
      /// </summary>
      private IEnumerable<TemplateInterop> GetTemplatesByContainerAndDatastore(
         string[] id, string[] name, List<VIContainerInterop> containers, List<StorageResourceInterop> datastores,
         bool recurse, Dictionary<Type, ManagedClassInfo> typeMapping)
      {
         var byContainer = new List<TemplateInterop>(new ContainerGetter<TemplateInterop>().Get(_client,
            containers.UpcastList<VIContainerInterop, VIObjectInterop>(), recurse,
            id, name, typeMapping));
         IEnumerable<TemplateInterop> byDatastore = new ContainerGetter<TemplateInterop>().Get(_client,
            datastores.UpcastList<StorageResourceInterop, VIObjectInterop>(), recurse, id,
            name, typeMapping);
         
         foreach (var template in byDatastore)
         {
            // Each Contains call is a linear scan over the container results.
            if (byContainer.Contains(template))
               yield return template;
         }
      }

      #endregion

      #region Event

      /// <summary>
      /// See <see cref="InventoryService.GetEvent(VIObjectInterop,System.Nullable{System.DateTime},System.Nullable{System.DateTime},string,System.Nullable{int},System.Collections.Generic.IEnumerable{EventCategory},EventDataAvailableCallback)"/>
      /// </summary>
      public List<object> GetEvent(VIObjectInterop entity, DateTime? startTime, DateTime? finishTime,
         string username, int? maxSamples, IEnumerable<EventCategory> categoryList,
         EventDataAvailableCallback dataCallback)
      {
         // When an entity is given, it is looked up before the filter is built, and the returned
         // object is not used.
         if (entity != null)
            _client.MoService.GetMoById(entity.Id);

         var result = new List<object>();

         // Each optional argument below adds one criterion to this spec, and criteria whose
         // arguments are absent stay unset.
         var spec = new EventFilterSpec();
         if (entity != null)
         {
            // Recursion self limits the query to events on the entity itself, not on its children.
            var specByEntity = new EventFilterSpecByEntity
                               {
                                  Entity = InteropHelper.ConvertToMoRef(entity.Id),
                                  Recursion = EventFilterSpecRecursionOption.self
                               };
            spec.Entity = specByEntity;
         }

         // Either bound may be given alone, and both are converted to UTC before they are sent.
         if (startTime.HasValue || finishTime.HasValue)
         {
            var specByTime = new EventFilterSpecByTime();
            if (startTime.HasValue)
               specByTime.BeginTime = startTime.Value.ToUniversalTime();
            if (finishTime.HasValue)
               specByTime.EndTime = finishTime.Value.ToUniversalTime();
            spec.Time = specByTime;
         }

         // A null or empty user name adds no user filter; a given name becomes a one-element user
         // list.
         if (!String.IsNullOrEmpty(username))
         {
            var specByUserName = new EventFilterSpecByUsername();
            specByUserName.UserList = new string[] {username};
            spec.UserName = specByUserName;
         }

         // Categories are sent as lower-case enum names, e.g. Warning becomes warning. An empty
         // sequence still yields an empty array rather than no filter.
         if (categoryList != null)
         {
            var categories = new List<string>();
            foreach (var category in categoryList)
            {
               categories.Add(category.ToString().ToLower());
            }
            spec.Category = categories.ToArray();
         }

         var vimClient = _client.ConnectivityService.ViNetClient;
         var eventManager = new EventManager(vimClient, vimClient.ServiceContent.EventManager);
         EventHistoryCollector collector = null;
         try
         {
            collector = new EventHistoryCollector(vimClient, eventManager.CreateCollectorForEvents(spec));
            // Page size example: no maxSamples gives 0 and then 10, maxSamples 5 gives 10, 250
            // stays 250, and 5000 is capped at 1000.
            int pageSize = maxSamples ?? 0;
            // VISDK has a magic number of 10 as a minimum value for collector page size.
            pageSize = Math.Max(pageSize, 10);
            // Restrict maximum page size to 1000 events per page.
            pageSize = Math.Min(pageSize, 1000);
            collector.SetCollectorPageSize(pageSize);

            // Loads only the collector's latestPage property, so the newest events are read first.
            collector.UpdateViewData("latestPage");

            var page = collector.LatestPage ?? new Event[] { };
            // Resetting moves the read position to just before the latest page, so later
            // ReadPreviousEvents calls continue with older events.
            collector.ResetCollector();
            do
            {
               // With a limit, only the events still missing are taken from the page; e.g. limit
               // 25 with 20 collected and a page of 10 takes 5. Without a limit the whole page is
               // taken.
               int numberOfEventsToProcess = maxSamples.HasValue
                                                ? Math.Min(maxSamples.Value - result.Count, page.Length)
                                                : page.Length;
               for (int i = 0; i < numberOfEventsToProcess; i++)
               {
                  // Convert to local time as the VIM API returns everything in UTC
                  page[i].CreatedTime = page[i].CreatedTime.ToLocalTime();

                  // Each event goes into the result and, when a callback is set, is also handed to
                  // it as soon as it is read.
                  result.Add(page[i]);
                  if (dataCallback != null)
                  {
                     dataCallback(page[i]);
                  }
               }

               // keep pulling events until there aren't any left or the user requested limit was reached
               if (!maxSamples.HasValue || result.Count < maxSamples.Value)
               {
                  // A null page from the server is treated as empty, which ends the loop.
                  page = collector.ReadPreviousEvents(pageSize) ?? new Event[] { };
               }
               else
               {
                  // Once the limit is reached, an empty page ends the loop without another server
                  // call.
                  page = new Event[] {};
               }
            } while (page.Length > 0);
         }
         catch (SoapException soapEx)
         {
            // ManagedObjectNotFound is rethrown as an invalid-argument error. Any other
            // SoapException is rethrown as converted by the error service.
            var srvConvertedEx = _client.ErrorService.ConvertRawServerException(null, soapEx);
            if (srvConvertedEx is EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound)
            {
               // The SOAP message becomes the client-side error's target, and the SOAP exception
               // becomes its inner cause.
               throw ExceptionHelper.CreateClientSideException("Client20_InventoryServiceImpl_GetEventForSingleEntity_ObjectNotFoundOrInvalid",
                  Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, soapEx.Message, soapEx,
                  typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException), ResourceHelper.ResourceService,
                  _client.ConnectionId, new object[0]);
            }

            throw srvConvertedEx;
         }
         catch (Vim.VimException vimEx)
         {
            // Vim client exceptions use the event-specific message key; other exception types
            // propagate unconverted.
            throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_GetEvent_ViError", vimEx);
         }
         finally
         {
            // The collector is a server-side object, so once created it is destroyed on every exit
            // path, including errors and reached limits.
            if (null != collector)
            {
               collector.DestroyCollector();
            }
         }

         return result;
      }
      #endregion

      #region Move-Inventory

      /// <summary>
      /// See <see cref="InventoryService.MoveInventory"/>
      /// </summary>
      public TaskInterop MoveInventory(InventoryItemInterop item, VIContainerInterop destination,
         bool isRequestedAsync)
      {
         TaskInterop result;
         // Dispatch is by the item's runtime type in this order, and the first matching branch
         // wins. Each branch validates the destination in its own way before delegating.
         if (item is VirtualMachineInterop)
         {
            // Only a host destination must be in the Connected state, and the VM move gets no
            // extra placement arguments.
            if (destination is VMHostInterop)
            {
               SharedParameterHelper.VerifyVmHostState((VMHostInterop) destination, Types.V1.Host.VMHostState.Connected);
            }
           
            result = _client.VmService.MoveVM((VirtualMachineInterop)item, destination, null, null, null, isRequestedAsync);
         }
         else if (item is VMHostInterop)
         {
            // Host moves check that the destination can parent a host before the compute resource
            // service runs the move.
            SharedParameterHelper.TryValidateVmHostParentContainer(destination);

            result = _client.ComputeResourceService.MoveVMHost(destination, (VMHostInterop) item, isRequestedAsync);
         }
         else if (item is Types.V1.Inventory.Template)
         {
            result = _client.VmService.MoveTemplate((TemplateInterop) item, destination, isRequestedAsync);
         }
         else if (item is ClusterInterop)
         {            
            SharedParameterHelper.AssertValidClusterContainer(destination);

            result = _client.ComputeResourceService.MoveCluster((ClusterInterop) item, destination, isRequestedAsync);
         }
         else if (item is DatacenterInterop)
         {
            SharedParameterHelper.TryValidateDatacenterParentContainer(destination);

            // Datacenters use this class's own move, which validates the parent again and also
            // rejects cross-server moves.
            result = MoveDatacenter((DatacenterInterop) item, destination, isRequestedAsync);
         }
         else if (item is FolderInterop)
         {
            SharedParameterHelper.TryValidateFolderParentContainer(destination);

            // Folder moves go through MoveFolder on this service, after the folder parent check.
            result = MoveFolder((FolderInterop) item, destination, isRequestedAsync);
         }
         else if (item is ResourcePoolInterop)
         {
            SharedParameterHelper.TryValidateResourcePoolParentContainer(destination);

            result = _client.ComputeResourceService.MoveResourcePool((ResourcePoolInterop) item, destination,
                                                                     isRequestedAsync);
         }
         else if (item is VAppInterop)
         {
            SharedParameterHelper.TryValidateVAppParentContainer(destination);

            result = _client.VappService.MoveVApp((VAppInterop) item, destination, isRequestedAsync);
         }
         else
         {
            // Unknown types fail with the item's name and its type name, with Impl removed, as
            // message arguments; e.g. FooImpl becomes Foo.
            throw ExceptionHelper.CreateClientSideException("Client20_InventoryServiceImpl_MoveInventory_UnsupportedItemType",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument, item, null,
               typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException), ResourceHelper.ResourceService,
               _client.ConnectionId,
               new object[] { item.Name, item.GetType().Name.Replace("Impl", "") });
         }

         return result;
      }
      #endregion
      
   }
}

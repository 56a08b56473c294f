/*
 * Answers inventory queries over one Vim client connection, which is set in the constructor and
 * used by every member. Generic lookups by type, id, name and container go to the client's query
 * service and come back as lazy streams; the list-returning overloads collect those streams right
 * away. Host lookups start with a container-based search and then narrow it with optional filters
 * for storage, host state, resource pool and VM. Folder lookups filter by folder type in the same
 * way. Folder moves and folder creation call the server's folder object directly and convert
 * server errors into client errors.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
	using System.Linq;

	using Sdk.Interop.V1.Task;
	using Sdk.Types.V1;
	using Sdk.Types.V1.ErrorHandling.VimException;
	using Sdk.Util10.ErrorHandling;
	using Sdk.Util10.Task;
   
	using V1.Inventory;
	using V1.InventoryWrapper;
	using V1.Task;
	using Util10;
	using Util10Ps;

	using V1.DatastoreManagement;
	using Interop.V1.DatastoreManagement;
	using Interop.V1.Inventory;
	using Interop.V1.Host;
	using Interop.V1.Host.Networking;
	using Interop.V1.Task;
	using Sdk.Util10;
	using Types.V1.DatastoreManagement;
	using Types.V1.Host;
	using Types.V1.Inventory;

	using EvteTo.VimAutomation.ViCore.Interop.V1;
	using EvteTo.VimAutomation.ViCore.Types.V1;

	using Task = System.Threading.Tasks.Task;
	using VMHostInterop = Interop.V1.Inventory.VMHostInterop;
   
	// The correspoding interface type as defined by the VIServer
	// facade.
	using InterfaceType = Interop.V1.Service.InventoryService;

	using Obsolete = System.ObsoleteAttribute;
	using IEnumerable = System.Collections.IEnumerable;
	using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
	using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
	using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

   /// <summary>
   /// Implements the InventoryService interface using client/server side filtering
   /// and the Vim server to retrieve the inventory.
   /// </summary>
   public partial class InventoryServiceImpl : InterfaceType
   {
      /// <summary>
      /// The connection that supplies the connectivity, query, managed-object, task and error
      /// services this class uses.
      /// </summary>
      private readonly VimClient _client;

      public InventoryServiceImpl(VimClient client)
      {
         _client = client;
      }

      /// <summary>
      /// Factory method to wrap VIObjectInterops with well-typed inventory wrapper classes.
      ///
      /// For usage inside ViServerFacade implementaton (non-VI14 services).
      ///
      /// External code (V1-VI14 services) should use InventoryWrapper.InventoryWrapperFactory.Wrap.
      /// </summary>
      public List<VIObjectInterop> Wrap(ICollection<VIObjectInterop> sourceObjects)
      {
         return EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper.InventoryWrapperFactory.Wrap(sourceObjects);
      }

      /// <summary>
      /// Factory method to wrap VIObjectInterop with well-typed inventory wrapper classes.
      ///
      /// For usage inside ViServerFacade implementaton (non-VI14 services).
      ///
      /// External code (V1-VI14 services) should use InventoryWrapper.InventoryWrapperFactory.Wrap.
      /// </summary>
      public VIObjectInterop Wrap(VIObjectInterop sourceObject)
      {
         return EvteTo.VimAutomation.ViCore.Impl.V1.InventoryWrapper.InventoryWrapperFactory.Wrap(sourceObject);
      }

      /// <summary>
      /// Retrieves inventory object with the given id.
      /// 
      /// For internal use only, provided to support functionality in ViCore.Impl.
      /// </summary>
      internal VIObjectInterop GetInventory(string id)
      {
         // Stays null when the id matches nothing, so callers must check for null rather than
         // expect an exception.
         VIObjectInterop result = null;
         // The boolean recurse parameter is irrelevant, since we are retrieving by ID.
         var inventoryList = GetInventory(new string[] { id }, null, null, true).CollectStreamToArray();
         // When several objects come back, only the first one is returned.
         if (inventoryList != null && inventoryList.Length > 0)
         {
            result = inventoryList[0];
         }
         return result;
      }

      /// <summary>
      /// Retrieves all inventory except for datacenters and folders.
      /// </summary>
      public List<VIObjectInterop> GetInventory(
         string[] idList,
         string[] nameList,
         List<VIContainerInterop> containerList,
         bool recurse)
      {
         // Runs the stream to the end, so the connectivity check and the server query happen
         // before this method returns.
         return GetInventoryStream(idList, nameList, containerList, recurse).CollectStreamToList();
      }

		/// <summary>
		/// Retrieves all inventory except for datacenters and folders.
		/// </summary>
		public IEnumerable<VIObjectInterop> GetInventoryStream(
         string[] idList,
         string[] nameList,
         List<VIContainerInterop> containerList,
         bool recurse)
      {
         // This method is an iterator, so this check, the type list and the query only run when
         // the caller starts to enumerate, not when the method is called.
         _client.ConnectivityService.TryVerifyIsConnected();

         List<System.Type> typeList = new List<System.Type>();
         typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VMHostImpl.ClassInfo.Type);
         typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.ResourcePoolImpl.ClassInfo.Type);
         typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VirtualMachineImpl.ClassInfo.Type);
         typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.DatacenterImpl.ClassInfo.Type);
         typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.ClusterImpl.ClassInfo.Type);
         typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.FolderImpl.ClassInfo.Type);
         typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.TemplateImpl.ClassInfo.Type);
         // VApps are included only when the server supports API version 4.0 or later; on older
         // servers the query does not ask for the vApp type.
         if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            typeList.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VAppImpl.ClassInfo.Type);
         }
         IEnumerable<EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop> inventoryList =
            GetInventory(
				typeList,
				idList,
				nameList,
				containerList,
				recurse);

        foreach(var inventoryItem in inventoryList)
		{
			// Each raw result is wrapped through the client's inventory service, which turns it
			// into its well-typed wrapper class.
			yield return _client.InventoryService.Wrap(inventoryItem);
		}
      }

      public IEnumerable<T> GetInventory<T>(string[] idList, string[] nameList, List<VIContainerInterop> containerList, bool recurse) where T : class, VIObjectInterop
      {
          // The query asks only for typeof(T), and each result is cast directly to T as it is
          // yielded.
          foreach (var item in GetInventory(new Type[] { typeof(T) }, idList, nameList, containerList, recurse))
          {
              yield return (T)item;
          }
      }

      public IEnumerable<VIObjectInterop> GetInventory(Type type, List<VIContainerInterop> containerList, bool recurse)
      {
         return GetInventory(new Type[] { type }, containerList, recurse);
      }
      
      public IEnumerable<VIObjectInterop> GetInventory(IEnumerable<Type> typeList, List<VIContainerInterop> containerList, bool recurse)
      {
         return GetInventory(
            typeList,
            null,
            null,
            containerList,
            recurse);
      }

      public IEnumerable<VIObjectInterop> GetInventory(IEnumerable<Type> typeList, ICollection<string> idList, ICollection<string> nameList, List<VIContainerInterop> containerList, bool recurse)
      {
         // The types are turned into a type-to-class-info mapping, and the containers are upcast
         // so the query service can search under them; the id and name lists narrow the results
         // further.
         return _client.QueryService.CollectList(
            ConvertTypeListToTypeClassInfoMapping(typeList),
            containerList.UpcastList<VIContainerInterop,VIObjectInterop>(),
            recurse,
            idList,
            nameList);
      }

      public IEnumerable<PartialObject> RetrievePartialObjectsOfType(IEnumerable<Type> typeList)
      {
         // The null argument and true are passed straight to the query service, which returns
         // partial objects for client-side filtering.
         var typeMapping = ConvertTypeListToTypeClassInfoMapping(typeList);
         return _client.QueryService.RetrievePartialObjectsForFiltering(typeMapping, null, true);
      }

      public IEnumerable<VIObjectInterop> RetrieveFullDataForPartialObjects(ICollection<PartialObject> partialObjectList)
      {
         // Builds a list of the distinct types. For example, three partial objects of types A, A
         // and B give the list [A, B], so each type appears only once in the mapping.
         List<Type> typeClassList = new List<Type>();
         foreach (var p in partialObjectList)
         {
            if (!typeClassList.Contains(p.Type)) typeClassList.Add(p.Type);
         }
         var typeMapping = ConvertTypeListToTypeClassInfoMapping(typeClassList);         
         // Loads the full data for the partial objects, using the mapping so that each object gets
         // the class info for its type.
         return _client.QueryService.RetrieveAllDataForPartialObjects(partialObjectList, typeMapping, null);
      }
      

		[@Obsolete("This overload of GetVMHostStream is deprecated and will be removed in future release")]
		public IEnumerable<VMHostInterop> GetVMHostStream(
           IList<string> id,
           IList<string> name,
           IList<VIObjectInterop> containers,
           bool recurse,
           IList<DatastoreInterop> datastoreList,
           IList<VMHostState> hostStateList,
           IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.ResourcePoolInterop> poolList,
           IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop> vmList)
		{
			// Upcasts the datastores to storage resources and forwards to the storage-resource
			// overload, so both overloads share one filter pipeline.
			return GetVMHostStream(
				id,
				name,
				containers,
				recurse,
				datastoreList.UpcastList<DatastoreInterop, StorageResourceInterop>(),
				hostStateList,
				poolList,
				vmList);
		}

		public IEnumerable<VMHostInterop> GetVMHostStream(
           IList<string> id,
           IList<string> name,
           IList<VIObjectInterop> containers,
           bool recurse,
           IList<StorageResourceInterop> storageResourcesList,
           IList<VMHostState> hostStateList,
           IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.ResourcePoolInterop> poolList,
           IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop> vmList)
      {
		  _client.ConnectivityService.TryVerifyIsConnected();
		  // The mapping holds only the host type, so the container search returns nothing but
		  // hosts.
		  Dictionary<Type, ManagedClassInfo> typeMapping = new Dictionary<Type, ManagedClassInfo>();

		  typeMapping.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VMHostImpl.ClassInfo.Type, EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VMHostImpl.ClassInfo);

		  // This host stream is the starting point; each filter below that applies replaces it
		  // with a narrower stream.
		  IEnumerable<VMHostInterop> vmHosts =
			  new ContainerGetter<VMHostInterop>().Get(
				  _client,
				  containers,
				  recurse,
				  id,
				  name,
				  typeMapping);

		  // The storage filter applies only to a non-empty list; a null or empty list leaves all
		  // hosts in.
		  if (storageResourcesList != null && storageResourcesList.Count > 0)
		  {
			  // When the helper returns false, the result becomes null and is turned into an empty
			  // array at the end, so the caller gets no hosts.
			  if (this.TryValidateAtLeastOneItemExists(storageResourcesList))
			  {
				  // The hosts are upcast to datastore users for the shared datastore-user filter,
				  // and the filtered stream is downcast back to hosts.
				  vmHosts = ((InterfaceType)this).GetDatastoreUsersInternal(vmHosts.UpcastStream<VMHostInterop, DatastoreUser>(),
					  storageResourcesList).DowncastStream<DatastoreUser, VMHostInterop>();
			  }
			  else
			  {
				  vmHosts = null;
			  }
		  }

		  // The host-state, pool and VM filters run in that order, each only for a non-empty list,
		  // and each works on the output of the step before it.
		  if (!CommonUtil.IsEmpty(hostStateList))
		  {
			  vmHosts = ApplyHostStateFilter(vmHosts, hostStateList);
		  }
		  if (!CommonUtil.IsEmpty(poolList))
		  {
			  vmHosts = ApplyResourcePoolFilter(vmHosts, poolList);
		  }
		  if (!CommonUtil.IsEmpty(vmList))
		  {
			  // Uses the same helper check as the storage filter. When it returns false, the
			  // result becomes null and ends up as an empty array.
			  if (this.TryValidateAtLeastOneItemExists(vmList))
			  {
				  vmHosts = ApplyVmFilter(vmHosts, vmList);
			  }
			  else
			  {
				  vmHosts = null;
			  }
		  }
		  // Callers always get an enumerable, never null, even after a failed validation.
		  return vmHosts ?? new VMHostInterop[] {};
      }

      public List<VMHostInterop> GetVMHost(
         IList<string> id,
         IList<string> name,
         IList<VIContainerInterop> containers,
         bool recurse,
         IList<DatastoreInterop> datastoreList,
         IList<VMHostState> hostStateList,
         IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.ResourcePoolInterop> poolList,
         IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop> vmList)
      {
         // Forwards with no distributed switches, so only the given containers limit the search.
         return GetVMHost(
            id,
            name,
            containers,
            recurse,
            datastoreList,
            hostStateList,
            poolList,
            vmList,
            null);
      }

      public List<VMHostInterop> GetVMHost(
         IList<string> id,
         IList<string> name,
         IList<VIContainerInterop> containers,
         bool recurse,
         IList<DatastoreInterop> datastoreList,
         IList<VMHostState> hostStateList,
         IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.ResourcePoolInterop> poolList,
         IList<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop> vmList,
         List<DistributedSwitchInterop> distributedSwitchList)
      {
         // Distributed switches are added to the container list, so the host search also covers
         // hosts under those switches.
         var combinedContainerList = containers.UpcastList<VIContainerInterop, VIObjectInterop>();
         if (!CommonUtil.IsEmpty(distributedSwitchList))
         {
            combinedContainerList.AddRange(distributedSwitchList.ToArray());
         }

        // Runs the stream to the end, so all filters are applied before the list is returned.
        List<VMHostInterop> vmHostList = GetVMHostStream(
				id,
				name,
				 combinedContainerList,
				 recurse,
				 datastoreList.UpcastList<DatastoreInterop, StorageResourceInterop>(),
				 hostStateList,
				 poolList,
				 vmList).CollectStreamToList();
		
         return vmHostList;
      }

      private bool TryValidateAtLeastOneItemExists<T>(
         IList<T> itemList)
         where T : VIObjectInterop
      {
         // Gathers the id of every item so the managed-object service can check them all in one
         // call.
         var idList = new List<string>();
         foreach(var item in itemList)
         {
            var viObject = (VIObjectInterop) item;
            idList.Add(viObject.Id);
         }

         bool isValid;
         _client.MoService.TryValidateItemsExist(idList, out isValid);
         // Returns the negation of the flag that TryValidateItemsExist sets; the callers apply
         // their filter only when this method returns true.
         return !isValid;
      }
      
      public List<FolderInterop> GetFolder(string[] id,  string[] name, List<VIContainerInterop> containers, bool recurse)
      {
         // A null type filter means folders of any type are returned.
         return GetFolder(id, name, containers, recurse, null);
      }
      
      public List<FolderInterop> GetFolder(string[] id,  string[] name, List<VIContainerInterop> containers, bool recurse, FolderType[] folderTypeFilter)
      {
         return GetFolderStream(id, name, containers, recurse, folderTypeFilter).CollectStreamToList();
      }

      public IEnumerable<FolderInterop> GetFolderStream(string[] id, string[] name, List<VIContainerInterop> containers, bool recurse, FolderType[] folderTypeFilter)
      {
         // This is an iterator, so the connectivity check and the folder query run only when the
         // result is enumerated.
         _client.ConnectivityService.TryVerifyIsConnected();

         var typeMapping = new Dictionary<System.Type, ManagedClassInfo>();
         typeMapping.Add(EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.FolderImpl.ClassInfo.Type, EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.FolderImpl.ClassInfo);

         IEnumerable<FolderInterop> folderList = new ContainerGetter<FolderInterop>().Get(_client, containers.UpcastList<VIContainerInterop, VIObjectInterop>(), recurse, id, name, typeMapping);

         // The filter array is copied into a list so that Contains can be used on it. A null array
         // means no filtering, but an empty array matches no type, so it returns no folders.
         var folderTypeFilterList = new List<FolderType>();
         if (folderTypeFilter != null)
         {
            folderTypeFilterList.AddRange(folderTypeFilter);
         }

         foreach(FolderInterop folder in folderList)
         {
            if (folderTypeFilter == null || folderTypeFilterList.Contains(folder.Type))
            {
               yield return folder;   
            }
         }
      }

      private List<FolderInterop> GetChildFolderByName(
         string name,
         VIContainerInterop container)
      {
         // Looks up folders with this name directly under the given container, without recursing.
         string[] nameList = { name };
         return GetFolder(
            null,
            nameList,
            new List<VIContainerInterop> { container },
            false);
      }

		public Interop.V1.Task.TaskInterop MoveFolder(
			FolderInterop folder, 
			VIContainerInterop destination, 
			bool isRequestedAsync)
		{
			// The checks below run in order, so one that fails stops the move before any server
			// call is made.
			_client.ConnectivityService.TryVerifyIsConnected();

			// Verify the folder and destination are from the same server
			if (!folder.Client.Equals(_client) ||
				!destination.Client.Equals(_client))
			{
				// Passes a null target object, so the error is not tied to the folder or the
				// destination.
				throw ExceptionHelper.CreateClientSideException(
					"Client20_InventoryServiceImpl_MoveFolder_CrossServerFolderMove",
					ErrorCategory.InvalidArgument,
					null,
					null,
					typeof(ViError),
					ResourceHelper.ResourceService,
					_client.ConnectionId);
			}

			// Check folder and destination will be in the same folder type: a datacenter holds no folder of datacenters.
			if (folder.Type == FolderType.Datacenter &&
				destination is DatacenterInterop)
			{
				throw ExceptionHelper.CreateClientSideException(
					"Client20_InventoryServiceImpl_MoveFolder_IncompatibleFolderAndDestinationTypes",
					ErrorCategory.InvalidArgument,
					folder,
					null,
					typeof(ViError),
					ResourceHelper.ResourceService,
					_client.ConnectionId,
					"datacenters",
					"datacenter");
			}

			// Cannot move root folder
			List<FolderInterop> rootFolders = GetFolder(null, null, null, false);
			// Calling GetFolder with no filters and without recursion returns the root folders;
			// the folder is compared by id with the first one returned.
			if (folder.Id == rootFolders[0].Id)
			{
				throw ExceptionHelper.CreateClientSideException(
					"Client20_InventoryServiceImpl_MoveFolder_CannotMoveRootFolder",
					ErrorCategory.InvalidArgument,
					folder,
					null,
					typeof(ViError),
					ResourceHelper.ResourceService,
					_client.ConnectionId);
			}

			// adjust move destination
			destination = GetAdjustedMoveDestination(typeof(FolderImpl), folder, destination);
			
			// The provider wraps the server task in a move-task description that names the folder
			// and the adjusted destination.
			var provider = new CmdletTaskInfoProvider(
				ti => new MoveTaskInfoImpl(CmdletTaskNameListViCore.MOVE_FOLDER, isRequestedAsync, new VIObjectInterop[] { folder }, destination));

			// The folder view is bound to the destination's managed object reference, so
			// MoveIntoFolder_Task moves the given folder into the destination.
			EvteTo.Vim.Folder vimFolderView = new EvteTo.Vim.Folder(
				_client.ConnectivityService.ViNetClient, 
				InteropHelper.ConvertToMoRef(destination.Id));

			Interop.V1.Task.TaskInterop taskInterop;
			try
			{
				var t = vimFolderView.MoveIntoFolder_Task(
					new[] { InteropHelper.ConvertToMoRef(folder.Id) });

				// The task reference returned by the server is turned into a client-side id, so
				// the task can be looked up together with its provider.
				taskInterop = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(t, "Task"), provider);
			}
			catch (Exception e)
			{
				// Any failure from the move call or the task lookup is rethrown as a client error
				// under one resource key.
				throw _client.ErrorService.ConvertRawServerException(
					"Client20_InventoryServiceImpl_MoveFolder_ViError", e);
			}

			// Runs the server task and then returns the moved folder, fetched again by its id so
			// its data reflects the new location.
			return EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl.Run(null, taskInterop,
				null, (task, state) => _client.MoService.GetMoById<FolderInterop>(folder.Id));
		}
      
      public FolderInterop NewFolder(
         VIContainerInterop parentContainer, 
         string name)
      {
		  // The connectivity check and the parent validation happen outside the try block, so
		  // their exceptions are not converted by the server-error handler below.
		  _client.ConnectivityService.TryVerifyIsConnected();

		  // Ensure that the containing folder is a valid one
		  SharedParameterHelper.TryValidateFolderParentContainer(parentContainer);

		  FolderInterop newFolder;
		  try
		  {
			  // If a datacenter is given as the parent container, the new folder is
			  // created in its hidden "host" folder instead.
			  if (parentContainer is DatacenterInterop)
			  {
				  // The mapping limits the search to folders, so only a folder named "host"
				  // directly under the datacenter (not recursive) can match.
				  var folderTypeMapping = new Dictionary<System.Type, ManagedClassInfo>();
				  folderTypeMapping.Add(FolderImpl.ClassInfo.Type, FolderImpl.ClassInfo);

				  // The first folder found replaces the datacenter as the parent, so the new
				  // folder is created inside that folder.
				  parentContainer = new ContainerGetter<FolderInterop>().
					  Get(
						  _client, 
						  new List<VIContainerInterop> { parentContainer }.UpcastList<VIContainerInterop, VIObjectInterop>(), 
						  false, 
						  null, 
						  new[] { "host" }, 
						  folderTypeMapping).CollectStreamToList()[0];
			  }

			  var vimParentFolderView = new EvteTo.Vim.Folder(
				  _client.ConnectivityService.ViNetClient, 
				  InteropHelper.ConvertToMoRef(parentContainer.Id));

			  // The name is encoded before it is sent, so the server receives the encoded form of
			  // the name.
			  var newFolderName = MoServiceImpl.EncodeViName(name);

			  var subFolderMo = vimParentFolderView.CreateFolder(newFolderName);

			  // The new folder's id is built from the connection id, the "Folder" type and the
			  // returned managed object, without another round trip to the server.
			  newFolder = new FolderImpl(DistinguishedName.AppendRdn(_client.ConnectionId, "Folder", InteropHelper.ConvertToStringId(subFolderMo)));
		  }
		  catch (Exception e)
		  {
			  // Errors from the host-folder lookup, the folder view or CreateFolder are all
			  // rethrown as one client error type.
			  throw _client.ErrorService.ConvertRawServerException(
				  "Client20_InventoryServiceImpl_NewFolder_ViError", e);
		  }

		  return newFolder;
      }
   }
}

using Task = EvteTo.Vim.Task;
using InventoryMO = EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using TaskMO = EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.Vim;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore.Impl.V1.AnnotationManagement;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using System.Collections;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.DatastoreManagement;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using FolderType = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.FolderType;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class InventoryServiceImpl : InventoryService
   {
      /// <summary>
      /// Removes a folder from the inventory system.
      /// </summary>
      /// <param name="folder">Folder to be removed from the inventory</param>
      /// <param name="deleteFromDisk">
      /// true will make this operation delete the folder from disk, false will cause it to unregister the entity.
      /// </param>
      /// <param name="isRequestedAsync">
      /// Identifies whether the call should return a Task object represeting the asynchronous operation
      /// </param>
      public TaskMO.TaskInterop RemoveFolder(InventoryMO.FolderInterop folder, bool deleteFromDisk, bool isRequestedAsync)
      {
         var taskFunc = new CmdletTaskInfoProvider(_ => new CmdletTaskInfoImpl(TaskMO.CmdletTaskNameListViCore.REMOVE_FOLDER, isRequestedAsync));

         TaskMO.TaskInterop result;
         // A VM folder that is not deleted from disk is unregistered rather than removed. Every
         // other folder type, and any deleteFromDisk request, goes through the generic remove.
         if (deleteFromDisk || folder.Type != FolderType.VM)
         {
            result = _client.MoService.Remove(folder, taskFunc);
         }
         else
         {// Unregister and destroy the folder because UnregisterAndDestroy requires Folder as unmanaged object ref - we need to create it
            // The cast assumes folder is a FolderImpl; any other FolderInterop implementation
            // throws InvalidCastException here, before the try block.
            Folder viNetFolder = new Folder(_client.ConnectivityService.ViNetClient,
               ((Impl.V1.Inventory.FolderImpl)folder).MoRef);

            try
            {
               ManagedObjectReference taskMoRef = viNetFolder.UnregisterAndDestroy_Task();
               // The server task reference is turned into a "Task" uid so the caller gets a
               // TaskInterop, which is async or tracked according to isRequestedAsync.
               result = _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"),
                                                           taskFunc);
            }
            catch (Exception ex)
            {
               // Server faults are rethrown as a client error keyed to RemoveFolder.
               throw _client.ErrorService.ConvertRawServerException(
                   "Client20_InventoryServiceImpl_RemoveFolder_ViError", ex);
            }
         }

         return result;
      }

      /// <summary>
      /// Changes the name of a folder.
      /// </summary>
      /// <param name="folder">Folder to change the name of</param>
      /// <param name="newName">New folder name</param>
      /// <param name="isRequestedAsync">
      /// Identifies whether the call should return a Task object represeting the asynchronous operation
      /// </param>
      public TaskMO.TaskInterop SetFolder(InventoryMO.FolderInterop folder, string newName, bool isRequestedAsync)
      {
         TaskMO.TaskInterop result;
         // Unlike RemoveFolder, this builds the reference from folder.Id, so it does not depend on
         // the concrete implementation type.
         Folder viNetFolder = new Folder(_client.ConnectivityService.ViNetClient,
             InteropHelper.ConvertToMoRef(((InventoryMO.FolderInterop)folder).Id));

         try
         {
            // The name is encoded before it is sent to the server. The matching decode is applied
            // to VM names in GetVmPropertyList.
            ManagedObjectReference moRef = viNetFolder.Rename_Task(MoServiceImpl.EncodeViName(newName));

            result = _client.TaskService.GetTaskById(
                _client.MoService.MoRefToUid(moRef, "Task"),
                new CmdletTaskInfoImpl(TaskMO.CmdletTaskNameListViCore.SET_FOLDER, isRequestedAsync));
         }
         catch (Exception ex)
         {
            // Server faults are rethrown as a client error keyed to SetFolder.
            throw _client.ErrorService.ConvertRawServerException(
                "Client20_InventoryServiceImpl_SetFolder_ViError", ex);
         }

         return result;
      }

      public InventoryMO.VIContainerInterop GetAdjustedMoveDestination(Type moType, VIObjectInterop mo, InventoryMO.VIContainerInterop unadjustedDestination)
      {
         InventoryMO.VIContainerInterop adjustedDestination;
         // A folder is relocated only when it holds VMs or hosts and clusters. The cast runs only after
         // the interface check succeeds, because && short-circuits, so a non-folder mo never
         // reaches it.
         bool isFolder = moType.GetInterface(typeof(InventoryMO.FolderInterop).FullName) != null && 
            (((InventoryMO.FolderInterop)mo).Type == FolderType.VM || ((InventoryMO.FolderInterop)mo).Type == FolderType.HostAndCluster);

         // VMs, datastores and VM or datacenter folders cannot sit directly under a host, cluster
         // or datacenter. Such a destination is swapped for its matching system child container,
         // and every other case keeps the destination as given.
         if (moType.GetInterface(typeof(InventoryMO.VirtualMachineInterop).FullName) != null ||
             moType.GetInterface(typeof(DatastoreInterop).FullName) != null ||
             isFolder)
         {
            if (unadjustedDestination is InventoryMO.VMHostInterop ||
               unadjustedDestination is InventoryMO.ClusterInterop ||
               unadjustedDestination is InventoryMO.DatacenterInterop)
            {
               adjustedDestination = TryGetSingleSystemFolderForMoParent(unadjustedDestination, mo);
            }
            else
            {
               adjustedDestination = unadjustedDestination;
            }
         }
         else
         {
            adjustedDestination = unadjustedDestination;
         }
         return adjustedDestination;
      }

      /// <summary>
      /// Resolves the single system container inside a host, cluster or datacenter where mo can be
      /// placed. Throws unless exactly one candidate is found; a parent of any other type throws
      /// NotImplementedException.
      /// </summary>
      private InventoryMO.VIContainerInterop TryGetSingleSystemFolderForMoParent(InventoryMO.VIContainerInterop parent, VIObjectInterop mo)
      {
         IList systemFolders = null;

         if (parent is InventoryMO.ClusterInterop)
         {
            // A cluster exposes its root resource pool under the name "Resources". The search does
            // not recurse, so only direct children of the cluster match.
            systemFolders = GetChildResourcePoolByName("Resources", parent);
         }
         else if (parent is InventoryMO.VMHostInterop)
         {
            // A host has one system resource pool, read from its "resourcePool" property. If that
            // lookup returns null, the list still counts 1, the entry is null, and the cast below
            // yields null rather than an exception.
            systemFolders = new List<InventoryMO.VIContainerInterop>();
            systemFolders.Add(GetSystemResourcePoolForHost(parent.Id));
         }
         else if (parent is InventoryMO.DatacenterInterop)
         { 
            // Within a datacenter, the target folder depends on what is being moved: VMs,
            // templates and vApps go to "vm", host and cluster folders go to "host", and datastores
            // go to "datastore". Any other object type leaves systemFolders null and ends in the
            // exception below.
            if (mo is InventoryMO.FolderInterop)
            {
               if (((InventoryMO.FolderInterop)mo).Type == FolderType.VM)
               {
                  systemFolders = GetChildFolderByName("vm", parent);
               }
               else if (((InventoryMO.FolderInterop)mo).Type == FolderType.HostAndCluster)
               {
                  systemFolders = GetChildFolderByName("host", parent);
               }
               else
               {
                  throw new NotImplementedException();
               }
            }
            else if (mo is InventoryMO.VirtualMachineInterop || mo is InventoryMO.TemplateInterop || mo is InventoryMO.VAppInterop)
            {
               systemFolders = GetChildFolderByName("vm", parent);
            }
            else if (mo is DatastoreInterop)
            {
               systemFolders = GetChildFolderByName("datastore", parent);
            }
         }
         else
         {
            throw new NotImplementedException();
         }

         InventoryMO.VIContainerInterop result;

         // Zero matches, several matches, or an unsupported object under a datacenter all end here
         // as an InvalidArgument error naming the parent type.
         if (systemFolders != null && systemFolders.Count == 1)
         {
            result = (InventoryMO.VIContainerInterop)systemFolders[0];
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException("Client20_InventoryServiceImpl_TryGetSingleSystemFolderForMoParent_CannotGetSpecialSubfolder",
               ErrorCategory.InvalidArgument,
               null,
               null,
               typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError),
               ResourceHelper.ResourceService,
               _client.ConnectionId,
               parent.GetType().Name
               );
         }

         return result;
      }

      private InventoryMO.ResourcePoolInterop GetSystemResourcePoolForHost(string hostId)
      {
         // Returns null when the query yields no objects, no properties, or no "resourcePool"
         // property. Only the first ObjectContent is inspected.
         PropertyFilterSpec systemRpPropSpec = QueryServiceImpl.SetupSystemResourcePoolRetrievalSpec(hostId);

         ObjectContent[] hostInfo = _client.QueryService.RetrieveProperties(
             new PropertyFilterSpec[] { systemRpPropSpec });

         InventoryMO.ResourcePoolInterop resultRP = null;
         if (hostInfo != null && hostInfo.Length > 0 && hostInfo[0].PropSet != null && hostInfo[0].PropSet.Length > 0)
         {
            DynamicProperty resourcePoolProp = Array.Find(hostInfo[0].PropSet, obj => (obj.Name == "resourcePool"));
            if (resourcePoolProp != null)
            {
               var mo = (ManagedObjectReference)resourcePoolProp.Val;

               resultRP = _client.MoService.GetMoById<InventoryMO.ResourcePoolInterop>(mo.ConvertToStringId());
            }
         }
         return resultRP;
      }

      public List<InventoryMO.ResourcePoolInterop> GetResourcePool(string[] id, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse, InventoryMO.VirtualMachineInterop[] _vmList)
      {
         return GetResourcePoolStream(id, name, containers, recurse, _vmList).CollectStreamToList();
      }

      public IEnumerable<InventoryMO.ResourcePoolInterop> GetResourcePoolStream(string[] id, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse, InventoryMO.VirtualMachineInterop[] _vmList)
      {
         // The stream is lazy as far as the getter allows. The connection check runs here, when
         // the method is called.
         _client.ConnectivityService.TryVerifyIsConnected();

         IEnumerable<InventoryMO.ResourcePoolInterop> resource;
         Dictionary<Type, ManagedClassInfo> propList = new Dictionary<Type, ManagedClassInfo>();
         propList.Add(ResourcePoolImpl.ClassInfo.Type, ResourcePoolImpl.ClassInfo);
         ContainerGetter<InventoryMO.ResourcePoolInterop> getter = new ContainerGetter<InventoryMO.ResourcePoolInterop>();

         resource = getter.Get(_client, containers.UpcastList<InventoryMO.VIContainerInterop, VIObjectInterop>(), recurse, id, name, propList);

         // The VM filter is applied only when a list is passed. An empty, non-null list is still
         // applied as a filter.
         if (_vmList != null && resource != null)
         {
            resource = ApplyVmFilter(resource, _vmList);
         }

         return resource;
      }

      public List<InventoryMO.VAppInterop> GetVApp(string[] id, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse)
      {
         return GetVAppStream(id, name, containers, recurse).CollectStreamToList();
      }

      public IEnumerable<InventoryMO.VAppInterop> GetVAppStream(string[] id, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         // vApps require API version 4.0 or later. Older servers get NotSupported instead of an
         // empty result.
         if (!_client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            throw new EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported(
                "Client20_VappServiceImpl_GetVApp_NotSupported",
                ErrorCategory.InvalidOperation,
                Strings.Client20_VappServiceImpl_NewVApp_NotSupported,
                VimExceptionSeverity.Error,
                null,
                null,
                null,
                _client.ConnectionId,
                null,
                null,
                null,
                null);
         }

         Dictionary<Type, ManagedClassInfo> propList =  new Dictionary<Type, ManagedClassInfo>();
         propList.Add(VAppImpl.ClassInfo.Type, VAppImpl.ClassInfo);

         ContainerGetter<InventoryMO.VAppInterop> getter = new ContainerGetter<InventoryMO.VAppInterop>();
         IEnumerable<InventoryMO.VAppInterop> resource = getter.Get(_client, containers.UpcastList<InventoryMO.VIContainerInterop, VIObjectInterop>(), recurse, id, name, propList);

         return resource;
      }

      /// <param name="name">RP Name to look for</param>
      private List<InventoryMO.ResourcePoolInterop> GetChildResourcePoolByName(string name, InventoryMO.VIContainerInterop container)
      {
         List<InventoryMO.ResourcePoolInterop> resources = null;

         // The scope sets Exception as the terminating type for the errors reported during this
         // lookup.
         using (new ErrorCallbackScope(new StandardErrorCallback().SetTerminatingType(typeof(Exception))))
         {
            resources = GetResourcePool(null, new string[] { name }, new List<InventoryMO.VIContainerInterop> { container }, false, null);
         }

         return resources;
      }

      /// <summary>
      /// Finds VMs by the specified parameters
      /// </summary>
      /// <param name="id">Array of strings representing Managed Object IDs</param>
      /// <param name="persistentIdList">Array of strings representing Persistent IDs of VMs</param>
      /// <param name="name">Array of strings representing names of VMs</param>
      /// <param name="containers">List of objects in which to perform the operation</param>
      /// <param name="recurse">true to perform the operation recursively in child containers, false to perform it in the specified container only</param>
      /// <param name="datastoreList">Filtering container for Datastore objects</param>
      /// <returns>List of VirtualMachine objects that match the specified criteria</returns>
      public List<InventoryMO.VirtualMachineInterop> GetVM(string[] id, string[] persistentIdList, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse, DatastoreInterop[] datastoreList)
      {
         return GetVM(id, persistentIdList, name, containers, recurse, datastoreList, null);
      }

      /// <summary>
      /// Finds VMs by the specified parameters
      /// </summary>
      /// <param name="id">Array of strings representing Managed Object IDs</param>
      /// <param name="persistentIdList">Array of strings representing Persistent IDs of VMs</param>
      /// <param name="name">Array of strings representing names of VMs</param>
      /// <param name="containers">List of objects in which to perform the operation</param>
      /// <param name="recurse">true to perform the operation recursively in child containers, false to perform it in the specified container only</param>
      /// <param name="datastoreList">Filtering container for Datastore objects</param>
      /// <param name="distributedSwitchList">Filtering container for Distributed Switch objects</param>
      /// <returns>List of VirtualMachine objects that match the specified criteria</returns>
      public List<InventoryMO.VirtualMachineInterop> GetVM(string[] id, string[] persistentIdList, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse, DatastoreInterop[] datastoreList, List<DistributedSwitchInterop> distributedSwitchList)
      {
         var allContainers = containers.UpcastList<InventoryMO.VIContainerInterop, VIObjectInterop>();
         // Datastores and distributed switches are appended as extra containers, so they act as
         // search scopes beside the caller's containers.
         if (!CommonUtil.IsEmpty(datastoreList))
         {
            allContainers.AddRange(datastoreList);
         }
         if (!CommonUtil.IsEmpty(distributedSwitchList))
         {
            allContainers.AddRange(distributedSwitchList.ToArray());
         }
         return GetVMStream(id, persistentIdList, name, allContainers, recurse).CollectStreamToList();
      }

      /// <summary>
      /// Finds VMs by the specified parameters
      /// </summary>
      /// <param name="id">Array of strings representing Managed Object IDs</param>
      /// <param name="persistentIdList">Array of strings representing Persistent IDs of VMs</param>
      /// <param name="name">Array of strings representing names of VMs</param>
      /// <param name="containers">List of objects in which to perform the operation</param>
      /// <param name="recurse">true to perform the operation recursively in child containers, false to perform it in the specified container only</param>
      /// <returns>List of VirtualMachine objects that match the specified criteria</returns>
      public IEnumerable<InventoryMO.VirtualMachineInterop> GetVMStream(string[] id, string[] persistentIdList, string[] name, List<VIObjectInterop> containers, bool recurse)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         List<string> vmIdList = new List<string>();
         // Persistent ids are resolved to MoRef ids only on API 4.0 or later. On older servers the
         // ids are left unchanged and only the PersistentId stream filter below narrows the
         // results.
         if (persistentIdList != null && persistentIdList.Length > 0 && _client.ConnectivityService.IsApiVersionSupported(4, 0))
         {
            // Every VM's instanceUuid is fetched and compared without regard to case. A VM whose
            // Config or InstanceUuid is null would throw here.
            IList<EntityViewBase> allVM = _client.MoService.GetViNetEntityView("VirtualMachine", null, null, new[] { "config.instanceUuid" });
            if (allVM != null)
            {
               foreach (EntityViewBase entity in allVM)
               {
                  var vm = (VirtualMachine)entity;
                  foreach (var persId in persistentIdList)
                  {
                     // A VM can be added more than once if persistentIdList repeats an id.
                     if (vm.Config.InstanceUuid.ToLower() == persId.ToLower())
                     {
                        vmIdList.Add(((ViewBase)vm).MoRef.ConvertToStringId());
                     }
                  }
               }
            }
            // include specified MoRef
            if (id != null)
            {
               // Explicit ids are merged with the resolved ones, so a VM matched either way passes
               // the id filter.
               vmIdList.AddRange(id);
            }
            // If nothing resolved and no ids were given, id becomes null. That removes the id
            // restriction instead of matching nothing, and the PersistentId filter below does the
            // narrowing.
            id = vmIdList.Count > 0 ? vmIdList.ToArray() : null;
         }
         {
            var propList = new Dictionary<Type, ManagedClassInfo>();
            propList.Add(VirtualMachineImpl.ClassInfo.Type, VirtualMachineImpl.ClassInfo);

            var getter = new ContainerGetter<InventoryMO.VirtualMachineInterop>();
            IEnumerable<InventoryMO.VirtualMachineInterop> resource = getter.Get(_client, containers, recurse, id, name, propList);

            // Matches are re-checked by PersistentId, which also covers servers where the lookup
            // above was skipped.
            if (persistentIdList != null && persistentIdList.Length > 0)
            {
               resource = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(resource, "PersistentId", persistentIdList);
            }
            return resource;
         }
      }

      /// <summary>
      /// Finds VM by specified Id
      /// </summary>
      /// <param name="id">Managed Object ID of the VM</param>
      /// <returns>VM that matches the specified criteria</returns>
      internal InventoryMO.VirtualMachineInterop GetVmById(string id)
      {
         PropertyFilterSpec vmPropSpec = _client.QueryService.GetVmTSpec(InteropHelper.ConvertToMoRef(id));

         ObjectContent[] vmInfo = _client.QueryService.RetrieveProperties(
            new[] { vmPropSpec });

         InventoryMO.VirtualMachineInterop result = null;
         if (vmInfo != null)
         {
            // The property query can return the VM together with its cluster. Both are merged into
            // one property map.
            Dictionary<string, object> vmPropList = GetVmPropertyList(vmInfo);

            CustomFieldDefinition[] cfDef = _client.MoService.GetCustomFieldDefinitions().CollectStreamToArray();

            string vmImplTypeName = EvteTo.VimAutomation.ViCore.Impl.V1.Inventory.VirtualMachineImpl.ClassInfo.TypeName;
            // Custom fields and extension data come only from the VM's own ObjectContent. If it is
            // absent, both are null.
            ObjectContent vmOc = System.Array.Find(vmInfo, obj =>
                                                           obj.Obj.Type == vmImplTypeName);

            Dictionary<string, string> vmCfCollection = vmOc != null
                                                           ? QueryServiceImpl.GetItemCustomFields(cfDef, vmOc)
                                                           : null;

            object extensionData = null;
            if (vmOc != null)
            {
               Dictionary<string, object> extensionDataByObjectContent = ExtensionDataHelper.GetExtensionDataByObjectContent(_client, new[] { vmOc });
               // The indexer throws KeyNotFoundException if the helper returns no entry for this
               // VM's id.
               extensionData = extensionDataByObjectContent[vmOc.Obj.ConvertToStringId()];
            }

            result = (InventoryMO.VirtualMachineInterop)_client.MoService.CreateMo(InteropHelper.ConvertToMoRef(id), vmPropList, vmCfCollection, typeof(VirtualMachineImpl), extensionData);
         }

         return result;
      }

      /// <summary>
      /// Extracts VM specific properties from ObjectContent[] data and converts them to a dictionary object.
      /// </summary>
      private static Dictionary<string, object> GetVmPropertyList(ObjectContent[] contentList)
      {
         var vmPropertyList = new Dictionary<string, object>();

         foreach (var oc in contentList)
         {
            if (oc.Obj.Type == VirtualMachineImpl.ClassInfo.TypeName)
            {
               foreach (DynamicProperty dynamicProperty in oc.PropSet)
               {
                  string key = dynamicProperty.Name;
                  // Only "name" is decoded, undoing the encoding applied when names are sent to
                  // the server. Other values are stored raw.
                  vmPropertyList[key] = key.Equals("name") 
                     ? MoServiceImpl.DecodeViName((string)dynamicProperty.Val) 
                     : dynamicProperty.Val;
               }
            }
            else if (oc.Obj.Type == ClusterImpl.ClassInfo.TypeName)
            {
               // Cluster properties are added to the same map. Every dasVmConfig or drsVmConfig
               // entry is stored under one fixed key, so when several exist, the last one wins.
               vmPropertyList["parentClusterId"] = oc.Obj.ConvertToStringId();

               if (oc.PropSet != null)
               {
                  foreach (DynamicProperty dp in oc.PropSet)
                  {
                     string propName = dp.Name;
                     if (propName.StartsWith("configuration.dasVmConfig"))
                     {
                        vmPropertyList["configuration.dasVmConfig"] = dp.Val;
                     }
                     else if (propName.StartsWith("configuration.drsVmConfig"))
                     {
                        vmPropertyList["configuration.drsVmConfig"] = dp.Val;
                     }
                  }
               }
            }
         }

         return vmPropertyList;
      }

      public List<InventoryMO.DatacenterInterop> GetDatacenter(string[] id, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse, InventoryMO.ClusterInterop[] clusterList, InventoryMO.VirtualMachineInterop[] vmList, InventoryMO.VMHostInterop[] hostList)
      {
         return GetDatacenterStream(id, name, containers, recurse, clusterList, vmList, hostList).CollectStreamToList();
      }

      public IEnumerable<InventoryMO.DatacenterInterop> GetDatacenterStream(string[] id, string[] name, List<InventoryMO.VIContainerInterop> containers, bool recurse, InventoryMO.ClusterInterop[] clusterList, InventoryMO.VirtualMachineInterop[] vmList, InventoryMO.VMHostInterop[] hostList)
      {
         _client.ConnectivityService.TryVerifyIsConnected();

         IEnumerable<InventoryMO.DatacenterInterop> dcs;
         Dictionary<Type, ManagedClassInfo> propList = new Dictionary<Type, ManagedClassInfo>();
         propList.Add(DatacenterImpl.ClassInfo.Type, DatacenterImpl.ClassInfo);
         ContainerGetter<InventoryMO.DatacenterInterop> getter = new ContainerGetter<InventoryMO.DatacenterInterop>();

         dcs = getter.Get(_client, containers.UpcastList<InventoryMO.VIContainerInterop, VIObjectInterop>(), recurse, id, name, propList);

         if (dcs != null)
         {
            if (clusterList != null)
            {
               dcs = ApplyClusterFilter(clusterList, dcs);
            }

            if (hostList != null)
            {
               dcs = ApplyHostFilter(hostList, dcs);
            }

            if (vmList != null)
            {
               dcs = ApplyVmFilter(dcs, vmList);
            }
         }

         return dcs;
      }
   }
}

/*
 * Moves resource pools and vApps within a single compute resource, moves objects into folders, and
 * looks up host data: a compute resource's hosts and root pool, networks, distributed portgroups,
 * the environment browser and the config target. MoveResourcePool works in stages. It checks that
 * the source and destination share a client and a host or cluster. It then replaces a host or
 * cluster destination with that resource's "Resources" pool and rejects a target that is the
 * source itself or a pool or vApp found by the inventory lookup scoped to the source. Only then
 * does it start a client-side task that calls MoveIntoResourcePool and returns the source re-read
 * by Id. Server faults are turned into client errors through the error service, with an error id
 * chosen for the operation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Services.Protocols;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using EvteTo.VimAutomation.ViCore;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Task;
using ClientSideTaskImpl = EvteTo.VimAutomation.ViCore.Util10.Task.ClientSideTaskImpl;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;
using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
   {
   public partial class ComputeResourceServiceImpl : ComputeResourceService
      {
      /// <summary>
      /// Builds a spec whose CPU and memory allocations get the same defaults: normal shares, zero
      /// reservation, expandable reservation and a limit of -1. Each hashtable key is matched
      /// case-insensitively to a public instance property of ResourceAllocationInfo, and the value
      /// is stored through reflection. A key must therefore name an existing property, or
      /// GetProperty returns null and SetValue fails.
      /// </summary>
      internal static ResourceConfigSpec GetDefaultResourceConfigSpec()
         {
         var cpuAllocationValues = new Hashtable
            {
            {"Shares", new SharesInfo() {Level = SharesLevel.normal}},
            {"Reservation", 0L},
            {"ExpandableReservation", true},
            {"Limit", -1L}
            };

         var memoryAllocationValues = new Hashtable
            {
            {"Shares", new SharesInfo() {Level = SharesLevel.normal}},
            {"Reservation", 0L},
            {"ExpandableReservation", true},
            {"Limit", -1L}
            };

         var result = new ResourceConfigSpec
            {
            CpuAllocation = new ResourceAllocationInfo(),
            MemoryAllocation = new ResourceAllocationInfo()
            };
         result.CpuAllocation.Shares = new SharesInfo();
         result.MemoryAllocation.Shares = new SharesInfo();
         Type type = typeof (ResourceAllocationInfo);
         // For example, the key "Limit" resolves to the Limit property, which receives the boxed
         // long -1. Hashtable order is not defined, but each key sets a different property, so
         // order does not matter.
         foreach (string propertyName in cpuAllocationValues.Keys)
            {
            PropertyInfo property = type.GetProperty(propertyName,
                                                     BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            property.SetValue(result.CpuAllocation, cpuAllocationValues[propertyName], null);
            }
         foreach (string propertyName in memoryAllocationValues.Keys)
            {
            PropertyInfo property = type.GetProperty(propertyName,
                                                     BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            property.SetValue(result.MemoryAllocation, memoryAllocationValues[propertyName], null);
            }
         return result;
         }

      /// <summary>
      /// Moves specified ResourcePool to particular destination as a child of resource pool beneath the particular compute resource
      /// </summary>
      /// <param name="resPool">The ResourcePool managed object to move</param>
      /// <param name="destination">The destination to move the resource pool</param>
      /// <param name="isRequestedAsync">Indicates whether the task should run asynchronously.</param>
      public TaskInterop MoveResourcePool(ResourcePoolInterop resPool, VIContainerInterop destination, bool isRequestedAsync)
         {
         // Casting to VIContainerInterop selects the internal overload, which also takes vApps as
         // the source.
         return MoveResourcePool((VIContainerInterop) resPool, destination, isRequestedAsync);
         }

      internal TaskInterop MoveResourcePool(VIContainerInterop source, VIContainerInterop destination, bool isRequestedAsync)
         {
         _client.ConnectivityService.TryVerifyIsConnected();
         // isVApp only chooses between the vApp and resource-pool error ids below and picks which
         // inventory lookup re-reads the source at the end.
         bool isVApp = source is VAppInterop;
         if (!source.Client.Equals(destination.Client))
            {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_MoveResourcePool_AttemptToMoveOnDifferentServer", ErrorCategory.InvalidArgument, source, null, typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId);
            }

         // The source's nearest host and nearest cluster are both fetched. testParent prefers the
         // host and falls back to the cluster, and its Id is what each destination branch compares
         // against.
         VMHostInterop sourceHost = ContainerGetter<VMHostInterop>.GetMoParentByType(source);
         ClusterInterop sourceCluster = ContainerGetter<ClusterInterop>.GetMoParentByType(source);
         VIContainerInterop testParent = sourceHost ?? (VIContainerInterop)sourceCluster;

         if (destination is VMHostInterop)
            //It may be possible that destination param is specified as host, in this case we will validate that it is the same host as sourceParent
            {
            ClusterInterop destinationCluster = ContainerGetter<ClusterInterop>.GetMoParentByType(destination);
            // A host inside a cluster is compared through its cluster, while a host outside one is
            // compared as itself. After the check, destination is replaced by this parent, so the
            // root-pool lookup below runs against it.
            VIContainerInterop destinationParent = destinationCluster ?? (VIContainerInterop)destination;

            if (destinationParent.Id != testParent.Id)
               {
               throw ExceptionHelper.CreateClientSideException(isVApp ? "Client20_VmHostServiceImpl_MoveVApp_MoveBetweenComputeResources" : "Client20_VmHostServiceImpl_MoveResourcePool_MoveBetweenComputeResources", ErrorCategory.InvalidArgument, null, null, typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId);
               }
            destination = destinationParent;
            }
         else if (destination is Types.V1.Inventory.Cluster)
            //It may be possible that destination param is specified as cluster, in this case we will validate that it is the same cluster as sourceParent
            {
            // A cluster destination is compared directly, with no parent lookup.
            if (destination.Id != testParent.Id)
               {
               throw ExceptionHelper.CreateClientSideException(isVApp ? "Client20_VmHostServiceImpl_MoveVApp_MoveBetweenComputeResources" : "Client20_VmHostServiceImpl_MoveResourcePool_MoveBetweenComputeResources", ErrorCategory.InvalidArgument, null, null, typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId);
               }
            }
         else if (destination is ResourcePoolInterop || destination is VAppInterop)
            {
            ClusterInterop destinationCluster = ContainerGetter<ClusterInterop>.GetMoParentByType(destination);
            VMHostInterop destinationHost = ContainerGetter<VMHostInterop>.GetMoParentByType(destination);
            // For a pool or vApp destination, the cluster takes precedence over the host, which is
            // the reverse of the order used for the source.
            VIContainerInterop destinationParent = destinationCluster ?? (VIContainerInterop)destinationHost;

            if (destinationParent.Id != testParent.Id)
               {
               throw ExceptionHelper.CreateClientSideException(isVApp ? "Client20_VmHostServiceImpl_MoveVApp_MoveBetweenComputeResources" : "Client20_VmHostServiceImpl_MoveResourcePool_MoveBetweenComputeResources", ErrorCategory.InvalidArgument, null, null, typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId);
               }
            }

         //It may be possible that destination param is specified as cluster, so we need to set host
         if (destination is VMHostInterop || destination is Types.V1.Inventory.Cluster)
            {
            //Get hosts into dictionary as value, this is needed because compute resource could not be retrieved only with hosts
            if (destination is Types.V1.Inventory.Cluster)
               {
               // Reads only the cluster's "host" property. An empty host array rejects the move
               // before any root-pool lookup is tried.
               var dicHostProperties = new Dictionary<string, ApiVersion> {{"host", ApiVersion.All}};
               ObjectContent[] objectContents = CommonUtil.CollectStreamToArray<ObjectContent>(_client.QueryService.RetrieveContent("ClusterComputeResource", dicHostProperties, new List<VIObjectInterop>(new VIObjectInterop[] {destination})));

               // The first object content's first property holds the host array. The double cast
               // treats the value as object[] to read its length.
               if (((object[]) (object) objectContents[0].PropSet[0].Val).Length == 0)
                  {
                  throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_MoveResourcePool_NoHostInTheCluster", ErrorCategory.InvalidArgument, null, null, typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId);
                  }
               }

            // The error callback scope lasts only for this using block, so its settings apply to
            // the root-pool lookup and not to later calls.
            using (new ErrorCallbackScope(new StandardErrorCallback().SetTerminatingType(typeof (Exception))))
               {
               // Fetches the pool named "Resources" under the host or cluster. Its first entry
               // becomes the destination, so the later checks and the move target a resource pool
               // instead of the compute resource.
               List<ResourcePoolInterop> rpList = _client.InventoryService.GetResourcePool(null, new string[] {"Resources"}, new List<VIContainerInterop>(new VIContainerInterop[] {destination}), false, null);

               destination = rpList[0];
               }
            }

         using (new ErrorCallbackScope(new StandardErrorCallback().SetTerminatingType(typeof (Exception))))
            {
            // This runs after the destination has been resolved, so passing a root pool together
            // with its own cluster or host is also caught here, because both then have the same
            // Id.
            if (source.Id == destination.Id)
               {
               throw ExceptionHelper.CreateClientSideException(isVApp ? "Client20_VmHostServiceImpl_MoveVApp_CannotMoveIntoItself" : "Client20_VmHostServiceImpl_MoveResourcePool_CannotMoveIntoItself", ErrorCategory.InvalidArgument, null, null, typeof (ViError), ResourceHelper.ResourceService, null);
               }

            // Searches within the source container for a resource pool whose Id is the
            // destination's. A hit means the destination is inside the source, and that move is
            // refused.
            List<ResourcePoolInterop> rpList = _client.InventoryService.GetResourcePool(new[] {destination.Id}, null, new List<VIContainerInterop>(new VIContainerInterop[] {source}), true, null);
            List<VAppInterop> vAppList = null;

            // vApps are looked up only when the server supports API 4.0. On older servers vAppList
            // stays null, and only pools decide the check.
            if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
               {
               vAppList = _client.InventoryService.GetVApp(new[] {destination.Id}, null, new List<VIContainerInterop>(new VIContainerInterop[] {source}), true);
               }

            // Both lists are null-checked, because vAppList is never assigned before API 4.0.
            if ((rpList != null && rpList.Count > 0) || (vAppList != null && vAppList.Count > 0))
               {
               throw ExceptionHelper.CreateClientSideException(isVApp ? "Client20_VmHostServiceImpl_MoveVApp_CannotMoveIntoChild" : "Client20_VmHostServiceImpl_MoveResourcePool_CannotMoveIntoChild", ErrorCategory.InvalidArgument, null, null, typeof (ViError), ResourceHelper.ResourceService, null);
               }
            }

         // The move runs inside a client-side task. The delegate's return value is the source
         // re-read by Id after the move, so the task result carries the object as it stands after
         // the move.
         TaskInterop task = ClientSideTaskImpl.Run(null, null, delegate(ClientSideTask clientSideTask, object argument)
            {
               try
                  {
                  MoveIntoResourcePool(source, destination);
                  }
               catch (TargetInvocationException e)
                  {
                  // Only a SoapException wrapped in a TargetInvocationException is converted,
                  // using the vApp or pool error id. Any other inner cause is rethrown unchanged
                  // with a bare throw, which keeps the original stack trace.
                  var soapException = e.InnerException as SoapException;
                  if (soapException != null)
                     {
                     throw _client.ErrorService.ConvertRawServerException(isVApp ? "Client20_VmHostServiceImpl_MoveVApp_ViError" : "Client20_VmHostServiceImpl_MoveResourcePool_ViError", soapException);
                     }
                  throw;
                  }
               if (isVApp)
                  {
                  return _client.InventoryService.GetVApp(new[] {source.Id}, null, null, true)[0];
                  }
               return _client.InventoryService.GetResourcePool(new[] {source.Id}, null, null, true, null)[0];
            });

         return task;
         }

      /// <summary>
      /// Sends the actual server request. The destination's reference is wrapped in a ResourcePool
      /// object, and the entity's reference is passed as a one-element array. Only resource pools,
      /// vApps and virtual machines are accepted, and any other type fails with its type name in
      /// the message.
      /// </summary>
      private void MoveIntoResourcePool(VIObjectInterop managedEntity, VIContainerInterop destination)
         {
         if (managedEntity == null)
            {
            throw new ArgumentNullException("managedEntity");
            }

         if (destination == null)
            {
            throw new ArgumentNullException("destination");
            }

         if (!(managedEntity is ResourcePoolInterop) && !(managedEntity is VAppInterop) && !(managedEntity is VirtualMachineInterop))
            {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_MoveIntoResourcePool_InvalidResourcePoolEntity", ErrorCategory.InvalidArgument, null, null, typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId, new object[] {managedEntity.GetType().Name});
            }

         ManagedObjectReference moRef = destination.Id.ConvertToMoRef();

         // If destination is vApp we should override ManagedObjectReference type, because we get ClassInfo.TypeName = Inventory.VirtualMachine
         if (destination is VApp)
            {
            moRef.Type = ResourcePoolImpl.ClassInfo.TypeName;
            }

         var resourcePool = new EvteTo.Vim.ResourcePool(_client.ConnectivityService.ViNetClient, moRef);
         try
            {
            // Any exception from the call is converted with one generic move error id, whatever
            // the entity type.
            resourcePool.MoveIntoResourcePool(new[] {managedEntity.Id.ConvertToMoRef()});
            }
         catch (Exception e)
            {
            throw _client.ErrorService.ConvertRawServerException("Client20_ComputeResourceServiceImpl_MoveIntoResourcePool_ViError", e);
            }
         }

      /// <summary>
      /// Builds the root pool's distinguished name by appending the compute resource's
      /// ResourcePoolId to the connection id under the resource-pool key.
      /// </summary>
      internal ResourcePoolInterop GetRootResourcePool(ComputeResourceImpl computeResource)
         {
         ResourcePoolInterop result = new ResourcePoolImpl(DistinguishedName.AppendRdn(_client.ConnectionId, ResourcePoolImpl.ClassInfo.DistinguishedNameKey, computeResource.ResourcePoolId));
         return result;
         }

      /// <summary>
      /// Static, so it takes the client from the compute resource itself. The "host" property gives
      /// an array of references. Each reference is converted to a string id and resolved to a
      /// VMHost, which keeps the server's order. An empty array gives an empty result.
      /// </summary>
      public static VMHostInterop[] GetComputeResourceHostList(ComputeResourceImpl computeResource)
         {
         VMHostInterop[] result;
         var client = ((VIObjectCoreInterop)computeResource).Client;

         // Call retrieveProperties on the ComputeResource to collect the hosts
         ObjectContent[] propertyValues = ((MoServiceImpl)client.MoService).GetMoPropertyList(computeResource.MoRef, ComputeResourceImpl.ClassInfo.TypeName,
                                                                             new[] {"host"});

         // Convert the host ManagedObjectReference[] into strongly-typed VMHosts
         ManagedObjectReference[] hosts = (ManagedObjectReference[])propertyValues[0].PropSet[0].Val;
         // The result array is sized from the reference array, so indexes line up one to one.
         result = new VMHostInterop[hosts.Length];
         for (int i = 0; i < result.Length; i++)
            {
            result[i] = client.MoService.GetMoById<VMHostInterop>(hosts[i].ConvertToStringId());
            }
         return result;
         }

      /// <summary>
      /// Compares the Uids of the nearest Datacenter ancestors of any two objects and throws
      /// InvalidArgument when they differ. The local names mention a host and a VM, but the code
      /// does not depend on either type.
      /// </summary>
      private void AssertItemsAreInTheSameDatacenter(VIObjectInterop viObject1, VIObjectInterop viObject2)
         {
         DatacenterInterop vmHostDatacenter = ContainerGetter<DatacenterInterop>.GetMoParentByType(viObject1);
         DatacenterInterop vmDatacenter = ContainerGetter<DatacenterInterop>.GetMoParentByType(viObject2);
         if (vmHostDatacenter.Uid != vmDatacenter.Uid)
            {
            throw new InvalidArgument("Client20_VmHostServiceImpl_AssertSameDatacenter_DifferentDatacenters", ErrorCategory.InvalidArgument, Resources.Strings.Client20_VmHostServiceImpl_AssertSameDatacenter_DifferentDatacenters, VimExceptionSeverity.Error, null, null, null, _client.ConnectionId, null, null, null, null, null);
            }
         }

      /// <summary>
      /// Valid levels are 1 to 31 when the server supports API 5.0, and 1 to 4 otherwise. For
      /// example, a level of 5 passes against a 5.0 server but is rejected by an older one. Zero
      /// and negative values always fail.
      /// </summary>
      private void TryValidateHaFailoverLevel(int haFailoverLevel)
         {
         int maxFailoverLevel50 = 31;

         int maxFailoverLevel40 = 4;

         int maxFailoverLevel;
         if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
            {
            maxFailoverLevel = maxFailoverLevel50;
            }
         else
            {
            maxFailoverLevel = maxFailoverLevel40;
            }

         if (haFailoverLevel < 1 || haFailoverLevel > maxFailoverLevel)
            {
            // The message receives the requested level, the server's API version and the maximum
            // that applied, in that order.
            throw ViCore.Util10.ExceptionHelper.NewInvalidArgument(
               errorId: "Client20_ComputeResourceServiceImpl_SetCluster_InvalidArgument_HAFailoverLevel",
               paramName: "HAFailoverLevel",
               args: new[]
                  {
                  haFailoverLevel.ToString(), 
                  _client.ConnectivityService.ApiVersion,
                  maxFailoverLevel.ToString()
                  });
            }
         }

      /// <summary>
      /// Starts the server-side folder move and returns the task fetched by the uid built from the
      /// returned task reference. It does not wait for the move to finish. Only SoapException is
      /// converted, and other failures propagate as they are.
      /// </summary>
      internal TaskInterop MoveIntoFolder(VIObjectInterop objectToMove, VIContainerInterop destination, CmdletTaskInfoProvider cmdletTaskInfoProvider)
         {
         var objectToMoveArray = new ManagedObjectReference[] { objectToMove.Id.ConvertToMoRef() };
         var folder = new EvteTo.Vim.Folder(_client.ConnectivityService.ViNetClient, destination.Id.ConvertToMoRef());

         try
            {
            ManagedObjectReference taskMoRef = folder.MoveIntoFolder_Task(objectToMoveArray);
            return _client.TaskService.GetTaskById(_client.MoService.MoRefToUid(taskMoRef, "Task"), cmdletTaskInfoProvider);
            }
         catch (SoapException ex)
            {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_MoveIntoFolder_ApiError", ex);
            }
         }

      /// <summary>
      /// Scans the list in order for an exact name match. The first match decides the outcome: if
      /// its network is accessible it is returned, and if not a NotFound error is thrown at once,
      /// without looking at later entries. If nothing matches, a NonexistentNetwork error is
      /// thrown, so a successful call returns the matching entry's Network. A null list fails in
      /// the foreach.
      /// </summary>
      internal static NetworkSummary TryGetHostNetworkSummaryByName(string networkName, VirtualMachineNetworkInfo[] hostNetworkList)
         {
         NetworkSummary result = null;
         bool networkExists = false;
         foreach (VirtualMachineNetworkInfo hostNetwork in hostNetworkList)
            {
            if (hostNetwork.Name == networkName)
               {
               networkExists = true;
               if (hostNetwork.Network.Accessible)
                  {
                  result = hostNetwork.Network;
                  break;
                  }
               else
                  {
                  throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_TryGetHostNetworkByName_NetworkNotAccessible", ErrorCategory.NotFound, networkName, null, typeof (ViError), ResourceHelper.ResourceService, null, new object[] {networkName});
                  }
               }
            }
         if (!networkExists)
            {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_TryGetHostNetworkByName_NonexistentNetwork", ErrorCategory.NotFound, networkName, null, typeof (ViError), ResourceHelper.ResourceService, null, new object[] {networkName});
            }
         return result;
         }

      /// <summary>
      /// Unlike the network lookup, this returns null instead of throwing when the array is null or
      /// no name matches. Each portgroup name is decoded with DecodeViName before the exact
      /// comparison, and the first match wins.
      /// </summary>
      internal static DistributedVirtualPortgroupInfo TryGetDVPortgroupInfo(DistributedVirtualPortgroupInfo[] hostDistributedVirtualPortgroupInfo, string portgroupName)
         {
         DistributedVirtualPortgroupInfo result = null;
         if (hostDistributedVirtualPortgroupInfo != null)
            {
            foreach (DistributedVirtualPortgroupInfo dvPortgroupInfo in hostDistributedVirtualPortgroupInfo)
               {
               if (MoServiceImpl.DecodeViName(dvPortgroupInfo.PortgroupName) == portgroupName)
                  {
                  result = dvPortgroupInfo;
                  break;
                  }
               }
            }
         return result;
         }

      internal static ComputeResourceImpl GetHostComputeResource(VMHostInterop host)
         {
         // Both the compute resource and cluster type names are passed, so the nearest ancestor of
         // either type is returned.
         return ((VMHostImpl)host).GetNearestParentOfType<ComputeResourceImpl>(ComputeResourceImpl.ClassInfo.TypeName, ClusterImpl.ClassInfo.TypeName);
         }

      /// <summary>
      /// Returns null only in name. A missing browser reference raises NotFound with the host id,
      /// so a returned value is never null.
      /// </summary>
      private EnvironmentBrowser TryGetHostEnvironmentBrowser(string hostId)
         {
         EnvironmentBrowser result = null;
         ManagedObjectReference environmentBrowserMor = _client.QueryService.GetHostEnvironmentBrowser(hostId.ConvertToMoRef());
         if (environmentBrowserMor != null)
            {
            result = new EnvironmentBrowser(_client.ConnectivityService.ViNetClient, environmentBrowserMor);
            }
         else
            {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_TryGetHostEnvironmentBrowser_EnvironmentBrowserNotFound", ErrorCategory.NotFound, hostId, null,
                                                            typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId, new object[] {hostId});
            }
         return result;
         }

      /// <summary>
      /// Each failure throws instead of returning null: a missing environment browser fails inside
      /// TryGetHostEnvironmentBrowser, and a null config target raises NotFound. The same host
      /// reference is used both to find the browser and to query the target.
      /// </summary>
      internal ConfigTarget TryGetViNetHostConfigTarget(string hostId)
         {
         EnvironmentBrowser environmentBrowser = TryGetHostEnvironmentBrowser(hostId);
         ConfigTarget result = environmentBrowser.QueryConfigTarget(hostId.ConvertToMoRef());
         if (result == null)
            {
            throw ExceptionHelper.CreateClientSideException("Client20_VmHostServiceImpl_GetHostConfigTarget_HostConfigTargetUnavailable", ErrorCategory.NotFound, hostId, null,
                                                            typeof (ViError), ResourceHelper.ResourceService, _client.ConnectionId);
            }
         return result;
         }
      }
   }

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Linq;

   using EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Impl.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;
   using EvteTo.VimAutomation.ViCore.Util10Ps;
   using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
   using VirtualMachine = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

   public partial class InventoryServiceImpl : InventoryService
   {
      /// <summary>
      /// Apply basic filters to a cluster list based on a list of virtual machines.
      /// </summary>
      /// <param name="clusterList">
      /// The list of clusters with the basic filters already applied.
      /// </param>
      /// <param name="vmList">The list of VirtualMachines to acquire the containing clusters for.</param>
      /// <returns>The clusterList with the vmList filter applied.</returns>
      internal IEnumerable<ClusterInterop> ApplyVmFilter(
         IEnumerable<ClusterInterop> clusterList,
         VirtualMachineInterop[] vmList)
      {
         // Keyed by the reference value so each cluster is listed once even when several machines
         // run in it.
         var hashedClusterList = new Dictionary<string, ManagedObjectReference>();

         foreach (var vm in vmList)
         {
            // Only machines from this service's own server connection are looked up; objects from
            // other connections are ignored here.
            if (((VIObjectCoreInterop)vm).Client.Equals(_client))
            {
               try
               {
                  var containingCluster = this.GetClusterByVm(vm);
                  // The host's parent is a cluster only for clustered hosts; standalone hosts give
                  // a ComputeResource and add nothing to the list.
                  if (containingCluster != null &&
                      ((ManagedObjectReference)containingCluster[0].PropSet[0].Val).Type ==
                      "ClusterComputeResource")
                  {
                     var moref = (ManagedObjectReference)containingCluster[0].PropSet[0].Val;
                     if (!hashedClusterList.ContainsKey(moref.Value))
                     {
                        hashedClusterList.Add(moref.Value, moref);
                     }
                  }
               }
               catch (VimException.VimException e)
               {
                  // A failure for one machine is reported and the loop goes on with the rest, so
                  // one bad item does not drop the whole result.
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         var hashedClusterMorefList = new List<ManagedObjectReference>(
            hashedClusterList.Values);

         return ApplyFilter(hashedClusterMorefList, clusterList);
      }

      /// <summary>
      /// Apply basic filters to a datacenter list based on a list of virtual machines.
      /// </summary>
      /// <param name="dcList">
      /// The list of datacenters with the basic filters already applied.
      /// </param>
      /// <param name="vmList">The list of VirtualMachines to acquire the containing datacenters for.</param>
      /// <returns>The dcList with the vmList filter applied.</returns>
      private IEnumerable<DatacenterInterop> ApplyVmFilter(
         IEnumerable<DatacenterInterop> dcList,
         IList<VirtualMachineInterop> vmList)
      {
         var hashedDcList = new Dictionary<string, ManagedObjectReference>();

         foreach (var vm in vmList)
         {
            if (((VIObjectCoreInterop)vm).Client.Equals(_client))
            {
               try
               {
                  // GetDatacenterByVm returns only Datacenter objects, so the first entry is taken
                  // as the machine's datacenter.
                  var vmContainingDc = this.GetDatacenterByVm(((VIObject)vm).Id);
                  if (vmContainingDc != null && !hashedDcList.ContainsKey(vmContainingDc[0].Obj.Value))
                  {
                     hashedDcList.Add(vmContainingDc[0].Obj.Value, vmContainingDc[0].Obj);
                  }
               }
               catch (VimException.VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         var hashedDcMorefList = new List<ManagedObjectReference>(hashedDcList.Values);

         return ApplyFilter(hashedDcMorefList, dcList);
      }

      /// <summary>
      /// Apply basic filters to a host list based on a list of virtual machines.
      /// </summary>
      /// <param name="hostList">
      /// The list of hosts with the basic filters already applied.
      /// </param>
      /// <param name="vmList">The list of VirtualMachines to acquire the containing hosts for.</param>
      /// <returns>The hostList with the vmList filter applied.</returns>
      private IEnumerable<VMHostInterop> ApplyVmFilter(
         IEnumerable<VMHostInterop> hostList,
         IList<VirtualMachineInterop> vmList)
      {
         var hashedHostList = new Dictionary<string, ManagedObjectReference>();

         foreach (var vm in vmList)
         {
            if (((VIObjectCoreInterop)vm).Client.Equals(_client))
            {
               try
               {
                  // The host id is read from the machine object itself, so no server query is made
                  // for this filter.
                  var vmContainingHost = InteropHelper.ConvertToMoRef(((VirtualMachine)vm).VMHostId);
                  if (!hashedHostList.ContainsKey(vmContainingHost.Value))
                  {
                     hashedHostList.Add(vmContainingHost.Value, vmContainingHost);
                  }
               }
               catch (VimException.VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         var hashedHostMorefList = new List<ManagedObjectReference>(
            hashedHostList.Values);

         return ApplyFilter(hashedHostMorefList, hostList);
      }

      /// <summary>
      /// Apply basic filters to a cluster list of clusters based on a host list.
      /// </summary>
      /// <param name="clusterList">
      /// The list of clusters with the basic filters already applied.
      /// </param>
      /// <param name="hostList">The list of hosts to acquire the containing cluster for.</param>
      /// <returns>The clusterList with the hostList filter applied.</returns>
      private IEnumerable<ClusterInterop> ApplyHostFilter(
         IEnumerable<ClusterInterop> clusterList,
         VMHostInterop[] hostList)
      {
         var hashedClusterList = new List<ManagedObjectReference>();

         foreach (var host in hostList)
         {
            if (((VIObjectCoreInterop)host).Client.Equals(_client))
            {
               try
               {
                  var hostRef = InteropHelper.ConvertToMoRef(((VIObject)host).Id);
                  // The host's parent is added without a type check, so it may be a cluster or a
                  // standalone compute resource; only the matching entries of clusterList are
                  // affected by that.
                  var containingCluster = _client.MoService.GetMoPropertyList(
                     hostRef,
                     "HostSystem",
                     new[] { "parent" });
                  if (containingCluster != null && !hashedClusterList.Exists(c => c.Value == ((ManagedObjectReference)containingCluster[0].PropSet[0].Val).Value))
                  {
                     hashedClusterList.Add((ManagedObjectReference)containingCluster[0].PropSet[0].Val);
                  }
               }
               catch (VimException.VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         return ApplyFilter(hashedClusterList, clusterList);
      }

      /// <summary>
      /// Apply clusterList filter to an Inventory service datacenter list filter.
      /// </summary>
      /// <param name="clusterList">The list of clusters to acquire the containing datacenters for.</param>
      /// <param name="datacenterList">
      /// The list of datacenters with the basic filters already applied.
      /// </param>
      /// <returns>The datacenterList with the clusterList filter applied.</returns>
      private IEnumerable<DatacenterInterop> ApplyClusterFilter(
         ClusterInterop[] clusterList,
         IEnumerable<DatacenterInterop> datacenterList)
      {
         var hashedDcList = new List<ManagedObjectReference>();

         foreach (var cluster in clusterList)
         {
            if (((VIObjectCoreInterop)cluster).Client.Equals(_client))
            {
               try
               {
                  // The first entry returned is taken as the cluster's datacenter.
                  var containingDcMo = this.GetDatacenterMoByCluster(cluster);
                  if (!hashedDcList.Exists(dc => dc.Value == containingDcMo[0].Obj.Value)) hashedDcList.Add(containingDcMo[0].Obj);
               }
               catch (VimException.VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         return ApplyFilter(hashedDcList, datacenterList);
      }

      /// <summary>
      /// Apply host filter to an Inventory service datacenter list filter.
      /// </summary>
      /// <param name="hostList">The list of hosts to acquire the containing datacenters for.</param>
      /// <param name="datacenterList">
      /// The list of datacenters with the basic filters already applied.
      /// </param>
      /// <returns>The datacenterList with the hostList filter applied.</returns>
      private IEnumerable<DatacenterInterop> ApplyHostFilter(
         IEnumerable<VMHostInterop> hostList,
         IEnumerable<DatacenterInterop> datacenterList)
      {
         var hashedDcList = new List<ManagedObjectReference>();
         foreach (var host in hostList)
         {
            if (((VIObjectCoreInterop)host).Client.Equals(_client))
            {
               try
               {
                  var containingDcMo = this.GetDatacenterMoByVmHost(host);
                  if (!hashedDcList.Exists(dc => dc.Value == containingDcMo[0].Obj.Value)) hashedDcList.Add(containingDcMo[0].Obj);
               }
               catch (VimException.VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         return ApplyFilter(hashedDcList, datacenterList);
      }

      /// <summary>
      /// Apply basic filters to a host list based on a list of resource pools.
      /// </summary>
      /// <param name="hostList">
      /// The list of hosts with the basic filters already applied.
      /// </param>
      /// <param name="poolList">The list of ResourcePools to acquire the containing hosts for.</param>
      /// <returns>The hostList with the poolList filter applied.</returns>
      private IEnumerable<VMHostInterop> ApplyResourcePoolFilter(
         IEnumerable<VMHostInterop> hostList,
         IList<ResourcePoolInterop> poolList)
      {
         var hashedHostList = new Dictionary<string, ManagedObjectReference>();

         foreach (var pool in poolList)
         {
            if (((VIObjectCoreInterop)pool).Client.Equals(_client))
            {
               try
               {
                  var containingHostMo = this.GetVmHostByResourcePool(pool);
                  // Only a pool whose climb ends at a plain ComputeResource is used; for clusters,
                  // whose "host" lists many hosts, nothing is added here.
                  if (containingHostMo != null && containingHostMo[0].Obj.Type == "ComputeResource")
                  {
                     // A plain ComputeResource is expected to hold exactly one host, so its first
                     // entry is taken.
                     var moref = ((ManagedObjectReference[])containingHostMo[0].PropSet[0].Val)[0];
                     if (!hashedHostList.ContainsKey(moref.Value))
                     {
                        hashedHostList.Add(moref.Value, moref);
                     }
                  }
               }
               catch (VimException.VimException e)
               {
                  CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
               }
            }
         }

         var hashedHostMorefList = new List<ManagedObjectReference>(
            hashedHostList.Values);

         return ApplyFilter(hashedHostMorefList, hostList);
      }

      #region ParentChild helper methods

      /// <summary>
      /// Retrieves the datacenter for a cluster.
      /// </summary>
      /// <param name="cluster">The input cluster.</param>
      /// <returns>The datacenter object.</returns>
      private ObjectContent[] GetDatacenterMoByCluster(ClusterInterop cluster)
      {
         // A reference by name to the folder traversal, so the climb repeats through every nesting
         // level of folders.
         var folderNode = new SelectionSpec() { Name = "folderTraversalSpec" };

         var folderTs = CreateFolderTraversalSpec();
         folderTs.SelectSet = new SelectionSpec[] { folderNode };

         // From the cluster, one step to its parent folder; from there the folder spec climbs up
         // until a Datacenter is reached.
         var computeToParentTS = new TraversalSpec()
         {
            Type = "ClusterComputeResource",
            Path = "parent",
            Skip = false,
            SelectSet = new[]
                                        {
                                           folderNode
                                        }
         };

         // Skip is true so the cluster itself is not returned, only the Datacenter matched by
         // dcProp.
         var cluster2Dc = new ObjectSpec()
         {
            Obj = InteropHelper.ConvertToMoRef(((VIObject)cluster).Id),
            Skip = true,
            SelectSet = new[]
                                   {
                                      folderTs,
                                      computeToParentTS
                                   }
         };

         var dcProp = new PropertySpec()
         {
            All = false,
            PathSet = new[]
                           {
                              "name"
                           },
            Type = "Datacenter"
         };

         var pfSpec = new PropertyFilterSpec()
         {
            ObjectSet = new[]
                             {
                                cluster2Dc
                             },
            PropSet = new[]
                         {
                            dcProp
                         }
         };
         var datacenters = this._client.QueryService.RetrieveProperties(new[] { pfSpec });
         return datacenters;
      }

      /// <summary>
      /// Retrieves the datacenter for a host.
      /// </summary>
      /// <param name="vmHost">
      /// The host whose datacenter to be retrieved as <see cref="VMHostInterop"/>.
      /// </param>
      /// <returns>The datacenter object.</returns>
      internal ObjectContent[] GetDatacenterMoByVmHost(VMHostInterop vmHost)
      {
         var folderNode = new SelectionSpec() { Name = "folderTraversalSpec" };

         var folderTs = CreateFolderTraversalSpec();
         folderTs.SelectSet = new SelectionSpec[] { folderNode };

         // A standalone host sits under a ComputeResource, so the climb goes host, compute
         // resource, folders, datacenter; the direct folderNode branch covers a host whose parent
         // is a folder.
         var computeToParentTS = new TraversalSpec()
         {
            Type = "ComputeResource",
            Path = "parent",
            Skip = false,
            SelectSet = new[]
                                        {
                                           folderNode
                                        }
         };
         var vmHostTs = new TraversalSpec()
         {
            Type = "HostSystem",
            Path = "parent",
            Skip = false,
            SelectSet = new[]
                                     {
                                        computeToParentTS,
                                        folderNode
                                     }
         };

         var vmHost2Dc = new ObjectSpec()
         {
            Obj = InteropHelper.ConvertToMoRef(((VIObject)vmHost).Id),
            Skip = true,
            SelectSet = new[]
                                   {
                                      folderTs,
                                      vmHostTs
                                   }
         };

         var dcProp = new PropertySpec()
         {
            All = false,
            PathSet = new[]
                           {
                              "name"
                           },
            Type = "Datacenter"
         };

         var pfSpec = new PropertyFilterSpec()
         {
            ObjectSet = new[]
                             {
                                vmHost2Dc
                             },
            PropSet = new[]
                         {
                            dcProp
                         }
         };
         var datacenters = this._client.QueryService.RetrieveProperties(new[] { pfSpec });
         return datacenters;
      }

      /// <summary>
      /// Retrieves the host for a ResourcePool.
      /// </summary>
      /// <param name="pool">The input ResourcePool.</param>
      /// <returns>The host object.</returns>
      private ObjectContent[] GetVmHostByResourcePool(ResourcePoolInterop pool)
      {
         // The pool spec refers to itself by name so nested pools are climbed until the owning
         // compute resource is reached.
         var poolNode = new SelectionSpec() { Name = "poolTraversalSpec" };

         var poolTS = new TraversalSpec()
         {
            Name = "poolTraversalSpec",
            Type = "ResourcePool",
            Path = "parent",
            Skip = false,
            SelectSet = new[]
                                        {
                                           poolNode
                                        }
         };

         var pool2Host = new ObjectSpec()
         {
            Obj = InteropHelper.ConvertToMoRef(((VIObject)pool).Id),
            Skip = true,
            SelectSet = new[]
                                  {
                                     poolTS
                                  }
         };

         // Only ComputeResource objects report the "host" property; ClusterComputeResource also
         // matches this type, and callers decide which to keep.
         var hostProp = new PropertySpec()
         {
            All = false,
            PathSet = new[]
                           {
                              "host"
                           },
            Type = "ComputeResource"
         };

         var pfSpec = new PropertyFilterSpec()
         {
            ObjectSet = new[]
                             {
                                pool2Host
                             },
            PropSet = new[]
                         {
                            hostProp
                         }
         };
         var vmHost = this._client.QueryService.RetrieveProperties(new[] { pfSpec });
         return vmHost;
      }

      /// <summary>
      /// Retrieves the cluster of a virtual machine.
      /// </summary>
      /// <param name="vm">The input virtual machine.</param>
      /// <returns>The parent of the virtual machine's host.</returns>
      internal ObjectContent[] GetClusterByVm(VirtualMachineInterop vm)
      {
         // runtime.host leads from the machine to its current host, and the host's "parent" is
         // then read. For a standalone host this parent is a ComputeResource, not a cluster, so
         // callers must check the type.
         var runtimeHostTs = new TraversalSpec()
         {
            Type = "VirtualMachine",
            Path = "runtime.host",
            Skip = false
         };

         var vm2Cluster = new ObjectSpec()
         {
            Obj = InteropHelper.ConvertToMoRef(((VIObject)vm).Id),
            Skip = true,
            SelectSet = new[]
                                  {
                                     runtimeHostTs
                                  }
         };

         var hostParentProp = new PropertySpec()
         {
            All = false,
            PathSet = new[]
                           {
                              "parent"
                           },
            Type = "HostSystem"
         };

         var pfSpec = new PropertyFilterSpec()
         {
            ObjectSet = new[]
                             {
                                vm2Cluster
                             },
            PropSet = new[]
                         {
                            hostParentProp
                         }
         };
         var cluster = this._client.QueryService.RetrieveProperties(new[] { pfSpec });
         return cluster;
      }

      /// <summary>
      /// Retrieves the datacenter of a virtual machine.
      /// </summary>
      /// <param name="vmId">The input virtual machine ID.</param>
      /// <returns>The datacenter object.</returns>
      internal ObjectContent[] GetDatacenterByVm(string vmId)
      {
         var selectionSpecs = new List<SelectionSpec>();

         var folderNode = new SelectionSpec() { Name = "folderTraversalSpec" };

         var folderTs = CreateFolderTraversalSpec();
         folderTs.SelectSet = new SelectionSpec[] { folderNode };

         // vApp parents only exist from API 4.1 on; on older servers this branch is left out so
         // the spec does not name a type the server cannot resolve.
         if (_client.ConnectivityService.IsApiVersionSupported(4, 1))
         {
            // These are references by name to the two vApp traversal specs below, letting nested
            // vApps be climbed to any depth before the climb moves to a folder.
            var vAppParentTS = new SelectionSpec() { Name = "vappToParentTSpec" };
            var vAppFolder = new SelectionSpec() { Name = "vappToFolderTSpec" };
            var vApp2FolderTS = new TraversalSpec()
            {
               Name = "vappToFolderTSpec",
               Type = "VirtualApp",
               Path = "parentFolder",
               Skip = false,
               SelectSet = new[]
                                           {
                                              folderNode
                                           }
            };
            var vApp2ParentTS = new TraversalSpec()
            {
               Name = "vappToParentTSpec",
               Type = "VirtualApp",
               Path = "parent",
               Skip = false,
               SelectSet = new[]
                                           {
                                              vAppParentTS,
                                              vAppFolder
                                           }
            };
            var vm2Vapp = new TraversalSpec()
            {
               Type = "VirtualMachine",
               Path = "parentVApp",
               Skip = false,
               SelectSet = new[]
                                        {
                                           vApp2ParentTS,
                                           vApp2FolderTS
                                        }
            };
            selectionSpecs.Add(vm2Vapp);
         }

         // The plain folder chain is always added, so a machine not in a vApp still reaches its
         // datacenter through its parent folders.
         var parentTS = new TraversalSpec()
         {
            Type = "VirtualMachine",
            Path = "parent",
            Skip = false,
            SelectSet = new[]
                                     {
                                        folderTs
                                     }
         };

         // Skip is true so the machine itself is not reported; only objects of type Datacenter
         // match the property spec, so the result holds at most the datacenters reached.
         var vm2Folder = new ObjectSpec()
         {
            Obj = InteropHelper.ConvertToMoRef(vmId),
            Skip = true
         };

         selectionSpecs.Add(parentTS);

         vm2Folder.SelectSet = selectionSpecs.ToArray();

         var dcProp = new PropertySpec()
         {
            All = false,
            PathSet = new[]
                           {
                              "name"
                           },
            Type = "Datacenter"
         };

         var pfSpec = new PropertyFilterSpec()
         {
            ObjectSet = new[]
                             {
                                vm2Folder
                             },
            PropSet = new[]
                         {
                            dcProp
                         }
         };
         var datacenter = this._client.QueryService.RetrieveProperties(new[] { pfSpec });
         return datacenter;
      }

      /// <summary>
      /// Creates a new TraversalSpec for traversing parent folders.
      /// </summary>
      private static TraversalSpec CreateFolderTraversalSpec()
      {
         // Name must stay "folderTraversalSpec" because the selection specs in this file refer to
         // it by that exact string.
         return new TraversalSpec()
         {
            Name = "folderTraversalSpec",
            Type = "Folder",
            Path = "parent",
            Skip = false
         };
      }

      #endregion

      #region Inventory path methods

      /// <summary>
      /// Retrieves the inventory path for a specified inventory item.
      /// </summary>
      public string GetInventoryPath(InventoryItemInterop item)
      {
         // The public overload only unwraps the item's id; the path walk is in the string overload
         // below.
         return this.GetInventoryPath(((VIObject)item).Id);
      }

      /// <summary>
      /// Builds the folder path of an item by collecting the item and all its ancestors in one
      /// server round trip, then chaining them from the root down to the item.
      /// </summary>
      internal string GetInventoryPath(string inventoryItemId)
      {
         // The platform directory separator is used, so on Windows a path reads like
         // "Datacenters\DC1\vm\VM1\".
         var separator = new string(new[] { Path.DirectorySeparatorChar });

         // create a propertyspec for 'name' property of managed entity and its parent   
         var pSpec = new PropertySpec
         {
            PathSet = new[]
                                 {
                                    "name",
                                    "parent"
                                 },
            Type = "ManagedEntity",
            All = false
         };

         // create a traversalSpec for getting each of the parents. 
         // attribute path is set to 'parent' as this property determines the parent 
         // attribute type is set to 'managedEntity' because all types of items implement this managed type. 
         // This includes hosts, folders, datacenter etc,. 
         var tSpec = new TraversalSpec { Name = "ParentTraversalSpec", Path = "parent", Type = "ManagedEntity" };
         // This selection spec points back at the traversal spec by name, so the server keeps
         // following "parent" until it reaches an object that has no parent, not just one level
         // up.
         tSpec.SelectSet = new[] { new SelectionSpec() };
         tSpec.SelectSet[0].Name = "ParentTraversalSpec";

         // now create an object spec for the inventory item. Inventory path will be populated for this object. 
         var oSpec = new ObjectSpec
         {
            Obj = InteropHelper.ConvertToMoRef(inventoryItemId),
            Skip = false,
            SelectSet = new[] { tSpec }
         };

         // add the above object spec and property spec to the property filter spec 
         var pfSpec = new PropertyFilterSpec { ObjectSet = new[] { oSpec }, PropSet = new[] { pSpec } };

         // retrieve the properties using the created specs.  
         var objContent = this._client.QueryService.RetrieveProperties(new[] { pfSpec });

         // populate the list of DM Object Content using name and mo
         var dmObjList = new Dictionary<string, InventoryPathItem>();
         // Each returned object is keyed by its string id so the parent chain can be followed
         // locally without more server calls. Add throws if the same id comes back twice.
         foreach (var vimObjContent in objContent)
         {
            // The root object has no parent, so parentMoRef stays null for it and its ParentId
            // ends up empty, which is what stops the walk below.
            ManagedObjectReference parentMoRef = null;
            var name = String.Empty;

            foreach (var dynamicProperty in vimObjContent.PropSet)
            {
               if (dynamicProperty.Name == "name")
               {
                  name = (string)dynamicProperty.Val;
               }
               else if (dynamicProperty.Name == "parent")
               {
                  parentMoRef = (ManagedObjectReference)dynamicProperty.Val;
               }
            }

            var inventoryPathItem = new InventoryPathItem(vimObjContent.Obj, name, _client, InteropHelper.ConvertToStringId(parentMoRef));
            dmObjList.Add(inventoryPathItem.Id, inventoryPathItem);
         }

         // The walk goes from the item up to the root, so a stack is used to reverse it. For VM1
         // in folder "vm" in DC1 under "Datacenters", the pushes are VM1, vm, DC1, Datacenters and
         // the output is "Datacenters\DC1\vm\VM1\".
         var paths = new Stack<string>();
         var id = inventoryItemId;
         // Every id on the chain must be in dmObjList; an id the query did not return raises
         // KeyNotFoundException.
         do
         {
            paths.Push(dmObjList[id].Name);
            id = dmObjList[id].ParentId;
         } while (!String.IsNullOrEmpty(id));

         // The result always ends with a separator, including for a root item that yields a single
         // name.
         return String.Join(separator, paths.ToArray()) + separator;
      }
      
      #endregion

      /// <summary>
      /// Maps each type to its class info; a type listed twice makes Add throw.
      /// </summary>
      private static Dictionary<Type, ManagedClassInfo> ConvertTypeListToTypeClassInfoMapping(IEnumerable<Type> typeList)
      {
         var typeMap = new Dictionary<Type, ManagedClassInfo>();
         foreach (var type in typeList)
         {
            var mci = MoServiceImpl.GetClassInfoForType(type);
            typeMap.Add(mci.Type, mci);
         }

         return typeMap;
      }

      #region PermissionManagement methods

      public RoleInterop[] GetRole(string[] name, string[] idFilter)
      {
         var authorization = GetAuthorizationManager();

         try
         {
            // The role list is refreshed from the server before reading, so roles added or removed
            // since the last read are seen.
            authorization.UpdateViewData(new[] { "roleList" });
         }
         catch (Exception ex)
         {
            // Any failure while refreshing is turned into the toolkit's own error with this
            // message key.
            throw _client.ErrorService.ConvertRawServerException("Client20_InventoryServiceImpl_GetRole_VIError", ex);
         }

         var roleList = new List<RoleInterop>();

         foreach (var rawRole in authorization.RoleList)
         {
            roleList.Add(new RoleImpl(rawRole.Name,
                                      rawRole.Info.Summary,
                                      rawRole.System,
                                      rawRole.Privilege,
                                      rawRole.RoleId,
                                      _client,
                                      rawRole));
         }

         // A null name array means no name filtering; otherwise the roles are narrowed by
         // FilterStream on the Name property.
         if (name != null)
         {
            roleList = new List<RoleInterop>(CommonUtil.FilterStream<RoleInterop>(roleList, "Name", name));
         }

         // A null idFilter keeps all roles; an empty array removes every role, as no id can match.
         // Ids are compared as exact strings of the numeric role id, for example "-1" matches only
         // a role with id -1.
         if (idFilter != null)
         {
            roleList.RemoveAll(role => !Array.Exists(idFilter, id => ((Role)role).Id.ToString() == id));
         }

         return roleList.ToArray();
      }
      
      #endregion
   }
}

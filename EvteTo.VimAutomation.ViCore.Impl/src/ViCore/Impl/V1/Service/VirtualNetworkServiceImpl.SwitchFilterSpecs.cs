/*
 * Builds property-collector filter specs and runs the lookups that find standard and distributed
 * virtual switches for hosts, datacenters, VMs or the whole inventory. Standard switches are read
 * from a host's config.network.vswitch through HostSystem views, one host at a time. Distributed
 * switches are found by walking the inventory with a PropertyFilterSpec and are then built from
 * their DVS config. The public GetVirtualSwitch overloads take containers and choose which sources
 * to query for each one. They concatenate the resulting lazy streams and tag each switch with the
 * host or VM it was reached through. Server failures are rethrown through the client's error
 * service, and many lookups are iterators, so their queries run only as results are enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public partial class VirtualNetworkServiceImpl : VirtualNetworkService
   {
      /// <summary>
      /// Reads only the host's config.network.portgroup through the managed-object service. A null
      /// property value becomes an empty array, so callers can loop over the result without a null
      /// check.
      /// </summary>
      private EvteTo.Vim.HostPortGroup[] GetHostPortGroupList(string hostId)
      {
         EvteTo.Vim.HostPortGroup[] portGroupList;
         try
         {
            portGroupList =
               (EvteTo.Vim.HostPortGroup[])
                  _client.MoService.GetMoSingleProperty(InteropHelper.ConvertToMoRef(hostId),
                     "config.network.portgroup");
         }
         catch (Exception e)
         {
            // Any failure of the server call, whatever its exception type, is rethrown as the
            // converted exception carrying this error key.
            throw _client.ErrorService.ConvertRawServerException("Client20_VMHostServiceImpl_GetHostPortGroupList_ViError", e);
         }
         return portGroupList ?? new EvteTo.Vim.HostPortGroup[] { };
      }

      /// <summary>
      /// Returns a HostSystem view of the host after UpdateViewData has loaded the listed
      /// properties. Callers name exactly the properties they then read: GetVirtualSwitch(host)
      /// asks for "configManager" before reading ConfigManager.NetworkSystem.
      /// </summary>
      private EvteTo.Vim.HostSystem GetHostSystemProperties(string hostId, params string[] properties)
      {
         // create client
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         EvteTo.Vim.HostSystem hostSystemView =
            new EvteTo.Vim.HostSystem(vimClient, InteropHelper.ConvertToMoRef(hostId));

         // update view to contain the properties that we wish to use
         try
         {
            // Loads the named properties into the view from the server; the datacenter walk, for
            // example, passes "config" and "configManager".
            hostSystemView.UpdateViewData(properties);
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_GetHostSystemProperties_ViError", e);
         }
         return hostSystemView;
      }

      /// <summary>
      /// Starts at the port group with the given id and reports its version-dependent properties.
      /// It then follows parent links upward, so the enclosing datacenter is also reported with its
      /// network property.
      /// </summary>
      private EvteTo.Vim.PropertyFilterSpec GetDistributedPortgroupByIdFilterSpec(string id)
      {
         var filterSpec = new EvteTo.Vim.PropertyFilterSpec();

         #region PropertySpec

         var propertySpec1 = new EvteTo.Vim.PropertySpec
         {
            Type = DatacenterImpl.ClassInfo.TypeName,
            PathSet = new[] { "network" }
         };

         // Property paths relevant for all API versions
         var pathSet = DistributedPortGroupImpl.ClassInfo.GetPropertiesByApiVersion(
            _client.ConnectivityService.ApiVersionSupported);

         var propertySpec2 = new EvteTo.Vim.PropertySpec
         {
            Type = DistributedPortGroupImpl.ClassInfo.TypeName,
            PathSet = pathSet
         };

         #endregion

         // The single SelectionSpec named "parentSpec" refers back to this traversal, so each
         // parent's parent is visited in turn until the top of the inventory is reached.
         var traversalSpec = new EvteTo.Vim.TraversalSpec()
         {
            Name = "parentSpec",
            Type = "ManagedEntity",
            Path = "parent",
            Skip = false,
            SelectSet = new[] { new EvteTo.Vim.SelectionSpec() }
         };
         // A selection refers to a traversal by name, so this must equal the traversal's Name for
         // the recursion to resolve.
         traversalSpec.SelectSet[0].Name = "parentSpec";

         var objectSet = new List<EvteTo.Vim.ObjectSpec>();

         #region ObjectSpec

         // Skip is false, so the port group itself matches propertySpec2 and is returned alongside
         // its ancestors.
         var objectSpec1 = new EvteTo.Vim.ObjectSpec()
         {
            Skip = false,
            Obj = InteropHelper.ConvertToMoRef(id),
            SelectSet = new[] { traversalSpec }
         };

         objectSet.Add(objectSpec1);

         #endregion

         // Both property specs apply to every object the walk visits. Objects of other types on
         // the parent chain are passed through but not reported.
         filterSpec.PropSet = new[] { propertySpec1, propertySpec2 };
         filterSpec.ObjectSet = objectSet.ToArray();

         return filterSpec;
      }

      /// <summary>
      /// Starts at the switch and reaches its port groups through the switch's "portgroup"
      /// property, then climbs from each port group to its ancestors. The result holds the switch's
      /// port groups plus the datacenter with its network list.
      /// </summary>
      private EvteTo.Vim.PropertyFilterSpec GetDistributedPortgroupByDvSwitchIdFilterSpec(EvteTo.Vim.ManagedObjectReference dvSwitchMoRef)
      {
         var filterSpec = new EvteTo.Vim.PropertyFilterSpec();

         #region PropertySpec

         var propertySpec1 = new EvteTo.Vim.PropertySpec
         {
            Type = DatacenterImpl.ClassInfo.TypeName,
            PathSet = new[] { "network" }
         };

         // Property paths relevant for all API versions
         var pathSet = DistributedPortGroupImpl.ClassInfo.GetPropertiesByApiVersion(
            _client.ConnectivityService.ApiVersionSupported);

         var propertySpec2 = new EvteTo.Vim.PropertySpec
         {
            Type = DistributedPortGroupImpl.ClassInfo.TypeName,
            PathSet = pathSet
         };

         #endregion

         #region TraversalSpec

         var traversalSpec1 = new EvteTo.Vim.TraversalSpec()
         {
            Name = "parentSpec",
            Type = "ManagedEntity",
            Path = "parent",
            Skip = false,
            SelectSet = new[] { new EvteTo.Vim.SelectionSpec() }
         };
         traversalSpec1.SelectSet[0].Name = "parentSpec";

         // Left unnamed because nothing refers back to it. It is the single hop from switch to
         // port groups, after which traversalSpec1 takes over.
         var traversalSpec2 = new EvteTo.Vim.TraversalSpec()
         {
            Type = DistributedSwitchImpl.ClassInfo.TypeName,
            Path = "portgroup",
            Skip = false,
            SelectSet = new[] { traversalSpec1 }
         };

         #endregion

         #region ObjectSpec

         // Skip is true, and neither property spec covers the switch type, so the switch itself is
         // left out of the results.
         var objectSpec1 = new EvteTo.Vim.ObjectSpec()
         {
            Skip = true,
            Obj = dvSwitchMoRef,
            SelectSet = new[] { traversalSpec2 }
         };

         #endregion

         filterSpec.PropSet = new[] { propertySpec1, propertySpec2 };
         filterSpec.ObjectSet = new[] { objectSpec1 };

         return filterSpec;
      }

      /// <summary>
      /// Construct the PropertyFilterSpec needed for retrieving virtual switch objects
      /// </summary>
      /// <param name="datacenterId">Datacenter id. Looks for virtual switches only in the specified datacenter if not empty.</param>
      /// <returns>PropertyFilterSpec</returns>
      private EvteTo.Vim.PropertyFilterSpec GetVirtualNetworkFilterSpec(string datacenterId)
      {
         var filterSpec = new EvteTo.Vim.PropertyFilterSpec();
         // Only HostSystem objects are reported. Folders, datacenters and compute resources serve
         // just as steps of the walk.
         var propertySpec = new EvteTo.Vim.PropertySpec
         {
            Type = VMHostImpl.ClassInfo.TypeName,
            PathSet = new[]{
                  "config.network.vswitch",
                  "config.network.portgroup",
                  "configManager.networkSystem",
                }
         };

         // Last hop of the walk: from a compute resource to its hosts.
         var computeResourceSpec = new EvteTo.Vim.TraversalSpec
         {
            Name = "computeResourceSpec",
            Path = "host",
            Type = ComputeResourceImpl.ClassInfo.TypeName,
            Skip = false
         };

         // Created empty here so traversalSpec2 can hold a reference to it. Its fields are filled
         // in below, and because it is the same object, traversalSpec2 sees them too.
         var traversalSpec1 = new EvteTo.Vim.TraversalSpec();
         // Recursive folder walk: the first SelectionSpec, named "folderSpec", re-enters this
         // traversal for subfolders. Only in the whole-inventory case does it also branch into
         // datacenters through traversalSpec1, because only then does the walk begin above them at
         // the root folder.
         var traversalSpec2 = new EvteTo.Vim.TraversalSpec
         {
            Name = "folderSpec",
            Type = FolderImpl.ClassInfo.TypeName,
            Path = "childEntity",
            Skip = true,
            SelectSet = string.IsNullOrEmpty(datacenterId)
                           ? new[] { new EvteTo.Vim.SelectionSpec(), computeResourceSpec, traversalSpec1 }
                           : new[] { new EvteTo.Vim.SelectionSpec(), computeResourceSpec }
         };
         traversalSpec2.SelectSet[0].Name = "folderSpec";

         traversalSpec1.Type = DatacenterImpl.ClassInfo.TypeName;
         traversalSpec1.Path = "hostFolder";
         traversalSpec1.Skip = true;

         // Whole inventory: root folder → folderSpec → datacenter hostFolder → back into
         // folderSpec by name, down to compute resources and hosts. Single datacenter: datacenter
         // → hostFolder → traversalSpec2 directly, which has no datacenter branch, so the walk
         // stays inside that datacenter's host folder.
         if (string.IsNullOrEmpty(datacenterId))
         {
            traversalSpec1.SelectSet = new[] { new EvteTo.Vim.SelectionSpec() };
            traversalSpec1.SelectSet[0].Name = "folderSpec";
         }
         else
         {
            traversalSpec1.SelectSet = new[] { traversalSpec2 };
         }


         var objectSpec1 = new EvteTo.Vim.ObjectSpec();
         objectSpec1.Skip = true;
         // With datacenterId null or "", the walk starts at the root folder; with an id, it starts
         // at that datacenter. Skip is true either way, since neither start object is a host.
         if (string.IsNullOrEmpty(datacenterId))
         {
            objectSpec1.Obj = _client.ConnectivityService.ViNetClient.ServiceContent.RootFolder;
            objectSpec1.SelectSet = new[] { traversalSpec2 };
         }
         else
         {
            objectSpec1.Obj = InteropHelper.ConvertToMoRef(datacenterId);
            objectSpec1.SelectSet = new[] { traversalSpec1 };
         }

         filterSpec.PropSet = new[] { propertySpec };
         filterSpec.ObjectSet = new[] { objectSpec1 };
         return filterSpec;
      }

      /// <summary>
      /// portGroupDetails selects which object kind gets full properties. When false, the walk goes
      /// network → port group → that port group's switch. Switches then carry their
      /// version-dependent and hint properties, while port groups carry only
      /// config.distributedVirtualSwitch. When true, the walk stops at the networks, port groups
      /// get the full set, and the switch spec gets no path set.
      /// </summary>
      private EvteTo.Vim.PropertyFilterSpec GetDvNetworkFilterSpec(EvteTo.Vim.ManagedObjectReference moRef, bool portGroupDetails)
      {
         var filterSpecFull =
            new EvteTo.Vim.PropertyFilterSpec();

         var distStateSpec = new EvteTo.Vim.PropertySpec { Type = DistributedSwitchImpl.ClassInfo.TypeName };
         if (!portGroupDetails)
         {
            var distStatePathSet = new List<string>();
            distStatePathSet.AddRange(DistributedSwitchImpl.ClassInfo.GetPropertiesByApiVersion(
               _client.ConnectivityService.ApiVersionSupported));
            // Extra property paths registered for the type are appended when the helper returns
            // any; a null result adds nothing.
            var distStateHint = CustomizationMetadataHelper.GetHintPathForType(typeof(DistributedSwitchImpl));
            if (distStateHint != null)
            {
               distStatePathSet.AddRange(distStateHint);
            }
            distStateSpec.PathSet = distStatePathSet.ToArray();
         }

         var portGroupSpec = new EvteTo.Vim.PropertySpec { Type = EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.DistributedPortGroupImpl.ClassInfo.TypeName };
         var pgSpecPathSet = new List<string>();
         if (portGroupDetails)
         {
            pgSpecPathSet.AddRange(EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.DistributedPortGroupImpl.ClassInfo.GetPropertiesByApiVersion(
               _client.ConnectivityService.ApiVersionSupported));
            var pgSpecHint = CustomizationMetadataHelper.GetHintPathForType(typeof(EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.DistributedPortGroupImpl));
            if (pgSpecHint != null)
            {
               pgSpecPathSet.AddRange(pgSpecHint);
            }
         }
         else
         {
            // This single path is enough for the port traversal below to reach each port group's
            // switch.
            pgSpecPathSet.Add("config.distributedVirtualSwitch");
         }
         
         portGroupSpec.PathSet = pgSpecPathSet.ToArray();

         var datacenterSpec = new EvteTo.Vim.PropertySpec { Type = DatacenterImpl.ClassInfo.TypeName };
         datacenterSpec.PathSet = new[]
         {
            "network"
         };

         // Climbs from the start object through each ancestor. It is used only when a specific
         // moRef is given, so that the enclosing datacenter and its network list are reported.
         var parentSpec = new EvteTo.Vim.TraversalSpec()
         {
            Name = "ParentTSpec",
            Type = "ManagedEntity",
            Path = "parent",
            Skip = false,
            SelectSet = new[] { new EvteTo.Vim.SelectionSpec() }
         };
         parentSpec.SelectSet[0].Name = "ParentTSpec";

         // Hop from a port group to the switch it belongs to. It is used only when switches, not
         // port group details, are wanted.
         var port = new EvteTo.Vim.TraversalSpec()
         {
            Type = "DistributedVirtualPortgroup",
            Path = "config.distributedVirtualSwitch",
            Skip = false
         };

         // Reads the "network" property of the type the walk is at. That is the start object's own
         // type when a moRef is given (for example a host from GetDVS); otherwise it is
         // Datacenter, which folderSpec reaches while descending from the root folder.
         var network = new EvteTo.Vim.TraversalSpec()
         {
            Type = moRef != null ? moRef.Type : DatacenterImpl.ClassInfo.TypeName,
            Path = "network",
            Skip = false,
            SelectSet = portGroupDetails ? null : new[] { port }
         };

         // Recursive descent, used only when starting from the root folder. Each folder's children
         // are either re-entered as folders or, for datacenters, followed into their networks.
         var folderSpec = new EvteTo.Vim.TraversalSpec()
         {
            Name = "folderSpec",
            Type = FolderImpl.ClassInfo.TypeName,
            Path = "childEntity",
            Skip = false,
            SelectSet = new[] { new EvteTo.Vim.SelectionSpec(), network }
         };
         folderSpec.SelectSet[0].Name = "folderSpec";

         var folderObject1 = new EvteTo.Vim.ObjectSpec()
         {
            Skip = false
         };

         // With a moRef, the walk goes into that object's networks and up through its parents.
         // Without one, it covers the whole inventory from the root folder.
         if (moRef != null)
         {
            folderObject1.Obj = moRef;
            folderObject1.SelectSet = new[] { network, parentSpec };
         }
         else
         {
            folderObject1.Obj = _client.ConnectivityService.ViNetClient.ServiceContent.RootFolder;
            folderObject1.SelectSet = new[] { folderSpec };
         }

         // Datacenters are reported with "network" in both modes, alongside switches and port
         // groups.
         filterSpecFull.PropSet = new[] { distStateSpec, portGroupSpec, datacenterSpec };
         filterSpecFull.ObjectSet = new[] { folderObject1 };

         return filterSpecFull;
      }

      /// <summary>
      /// Reports the switch with the given id with its version-dependent properties, plus any
      /// datacenter among its ancestors found by the recursive parent walk.
      /// </summary>
      private EvteTo.Vim.PropertyFilterSpec GetDistributedSwitchByIdFilterSpec(string id)
      {
         var filterSpec = new EvteTo.Vim.PropertyFilterSpec();

         #region PropertySpec

         // Property paths relevant for all API versions
         var pathSet = DistributedSwitchImpl.ClassInfo.GetPropertiesByApiVersion(
            _client.ConnectivityService.ApiVersionSupported);

         var propertySpec1 = new EvteTo.Vim.PropertySpec
         {
            Type = DistributedSwitchImpl.ClassInfo.TypeName,
            PathSet = pathSet
         };

         // No path set is given: the datacenter is wanted only for its reference, which becomes
         // the switch's datacenter id.
         var propertySpec2 = new EvteTo.Vim.PropertySpec
         {
            Type = DatacenterImpl.ClassInfo.TypeName
         };

         #endregion

         var traversalSpec = new EvteTo.Vim.TraversalSpec()
         {
            Name = "ParentTSpec",
            Type = "ManagedEntity",
            Path = "parent",
            Skip = false,
            SelectSet = new[] { new EvteTo.Vim.SelectionSpec() }
         };
         traversalSpec.SelectSet[0].Name = "ParentTSpec";

         var objectSet = new EvteTo.Vim.ObjectSpec()
         {
            Skip = false,
            Obj = InteropHelper.ConvertToMoRef(id),
            SelectSet = new[] { traversalSpec }
         };

         filterSpec.PropSet = new[] { propertySpec1, propertySpec2 };
         filterSpec.ObjectSet = new[] { objectSet };

         return filterSpec;
      }
      #region IVirtualNetworkService Members

      /// <summary>
      /// For each standard switch of the host, the host's configManager is loaded, and its network
      /// system id is passed with the host id to build the switch object. This is an iterator, so
      /// nothing is fetched until enumeration.
      /// </summary>
      public IEnumerable<VirtualSwitchInterop> GetVirtualSwitch(VMHostInterop host)
      {
         foreach (EvteTo.Vim.HostVirtualSwitch hostVirtualSwitch in GetHostVirtualSwitchList(host.Id))
         {
            EvteTo.Vim.HostSystem hostSystemView = GetHostSystemProperties(host.Id, "configManager");
            yield return InitVirtualSwitch(hostVirtualSwitch, hostSystemView.ConfigManager.NetworkSystem.ToString(), host.Id);
         }
      }
		#endregion

        /// <summary>
        /// Lists the VM's network adapters and hands them, with the VM's host id, to the step that
        /// picks the switches they use. The cast to the inventory VirtualMachine type throws
        /// InvalidCastException for any other implementation.
        /// </summary>
        public IEnumerable<VirtualSwitchInterop> GetVirtualSwitch(VirtualMachineInterop vm)
        {
            var nics = _client.VirtualDeviceService.GetVirtualDevice<NetworkAdapterInterop>(new List<string> { vm.Uid }, null, null, null);
            return GetFilteredVirtualSwitchList(((EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine)vm).VMHostId, nics);
        }

        /// <summary>
        /// SeparateIdList splits the ids into two lists. Only the simple ids drive the retrieval;
        /// both lists and the names then filter the combined stream.
        /// </summary>
        public IEnumerable<VirtualSwitchBaseInterop> GetVirtualSwitch(string[] nameList, string[] idList, List<VIObjectInterop> containerList, bool standard, bool distributed)
        {
            List<string> simpleIdList, fullIdList;
            SeparateIdList(idList, out fullIdList, out simpleIdList);

            var vsWrappers = GetVirtualSwitch(simpleIdList, containerList, standard, distributed);
            return FilterStreamByIdName(vsWrappers, nameList, simpleIdList, fullIdList);
        }

        /// <summary>
        /// Iterator that yields, for each container in turn, its distributed switches and then its
        /// standard switches, as the two flags request. It runs lazily, so even the null-list
        /// handling below happens only once enumeration starts.
        /// </summary>
        public IEnumerable<VirtualSwitchBaseInterop> GetVirtualSwitch(List<string> simpleIdList, List<VIObjectInterop> containerList, bool standard, bool distributed)
        {
            // A null list is treated as one pass with no container, which means the whole
            // inventory.
            if (containerList == null)
            {
                containerList = new List<VIObjectInterop>();
                containerList.Add(null);
            }

            // Computed once before the loop; it is used only in the no-container pass.
            var retriveByFullIds = MoServiceImpl.CanRetriveByFullIds(simpleIdList);
            foreach (var container in containerList)
            {
                // For the no-container pass the moRef is null, which GetDvNetworkFilterSpec turns
                // into a walk from the root folder.
                var containerMoRef = container != null ? InteropHelper.ConvertToMoRef(container.Id) : null;
                if (container == null || TryValidateVirtualSwitchContainer(container))
                {
                    IEnumerable<VirtualSwitchBaseInterop> virtualSwitchStream = null;

                    // With no container and ids usable for direct lookup, switches are fetched by
                    // id instead of walking the inventory.
                    if (distributed)
                    {
                        var stream = (container == null && retriveByFullIds
                            ? GetDistributedSwitchByIdList(simpleIdList.ToArray())
                            : GetDistributedSwitch(containerMoRef));
                        virtualSwitchStream = CommonUtil.UpcastStream<DistributedSwitchInterop, VirtualSwitchBaseInterop>(stream);
                    }

                    if (standard)
                    {
                        IEnumerable<VirtualSwitchBaseInterop> stream = null;
                        try
                        {
                            // A null container takes the datacenter branch; casting null to
                            // DatacenterInterop succeeds and gives null.
                            if (container == null || container is DatacenterInterop)
                            {
                                stream = CommonUtil.UpcastStream<VirtualSwitchInterop, VirtualSwitchBaseInterop>(GetVirtualSwitch((DatacenterInterop)container));
                            }
                            else if (container is VMHostInterop)
                            {
                                stream = CommonUtil.UpcastStream<VirtualSwitchInterop, VirtualSwitchBaseInterop>(GetVirtualSwitch((VMHostInterop)container));
                            }
                            else if (container is VirtualMachineInterop)
                            {
                                stream = CommonUtil.UpcastStream<VirtualSwitchInterop, VirtualSwitchBaseInterop>(GetVirtualSwitch((VirtualMachineInterop)container));
                            }
                        }
                        catch (VimException.VimException e)
                        {
                            // In case of a Vi Exception thrown continue to search containers
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                        }

                        // When both kinds are requested, distributed switches come before standard
                        // ones in the output.
                        virtualSwitchStream = virtualSwitchStream != null ? CommonUtil.ConcatenateIterators(virtualSwitchStream, stream) : stream;
                    }

                    // With neither kind requested the stream stays null; an empty stream is then
                    // processed instead.
                    foreach (var virtualSwitchStream3 in ProcessVirtualSwitchStream(container, virtualSwitchStream ?? Enumerable.Empty<VirtualSwitchBaseInterop>()))
                    {
                        yield return virtualSwitchStream3;
                    }
                }
            }
        }

        /// <summary>
        /// Tags each switch with the host or VM it was reached through and yields it.
        /// </summary>
        private IEnumerable<VirtualSwitchBaseInterop> ProcessVirtualSwitchStream(VIObjectInterop container, IEnumerable<VirtualSwitchBaseInterop> stream)
        {
            foreach (var virtualSwitch in stream)
            {
                // Datacenter and null containers leave ContextObject as it was.
                if (container != null)
                {
                    if (container is VirtualMachineInterop)
                    {
                        virtualSwitch.ContextObject = container;
                    }
                    else if (container is VMHostInterop)
                    {
                        virtualSwitch.ContextObject = container;
                    }
                }

                yield return virtualSwitch;
            }
        }

        /// <summary>
        /// Accepts hosts, datacenters and VMs. Any other type is reported through the error service
        /// as an InvalidArgument error naming the type, and the method then returns false, so the
        /// caller skips that container and continues with the rest.
        /// </summary>
        private bool TryValidateVirtualSwitchContainer(VIObjectInterop container)
        {
            if (!(container is VMHostInterop) &&
                !(container is DatacenterInterop) &&
                !(container is VirtualMachineInterop))
            {
                CoreServiceFactory.CoreService.ErrorService.ProcessError(
                        ExceptionHelper.CreateClientSideException("Client20_VirtualNetworkServiceImpl_GetVirtualSwitch_InvalidContainerType",
                                                                  VimException.ErrorCategory.InvalidArgument,
                                                                  null,
                                                                  null,
                                                                  typeof(VimException.VimException),
                                                                  ResourceHelper.ResourceService,
                                                                  _client.ConnectionId,
                                                                  container
                                                                          .GetType()
                                                                          .Name));
                return false;
            }

            return true;
        }

      /// <summary>
      /// Collects the datacenter's host ids, then loads config and configManager for one host at a
      /// time and yields each standard switch with that host's network system id. Hosts are queried
      /// lazily as the caller advances.
      /// </summary>
      private IEnumerable<VirtualSwitchInterop> GetVirtualSwitch(DatacenterInterop datacenter)
      {
         var hostIdSet = GetResourceIdSet<VMHostInterop>(datacenter);
         foreach (var hostId in hostIdSet)
         {
            EvteTo.Vim.HostSystem hostSystemView = GetHostSystemProperties(hostId, new[] { "config", "configManager" });
            foreach (var hostVirtualSwitch in hostSystemView.Config.Network.Vswitch)
            {
               yield return
                  InitVirtualSwitch(hostVirtualSwitch,
                                    hostSystemView.ConfigManager.NetworkSystem.ToString(), hostId);
            }
         }
      }

      /// <summary>
      /// Searches the host's standard switches in order, building each switch object and comparing
      /// its Id with the requested one. Returns the first match, or null when nothing matches or
      /// the host has no switches.
      /// </summary>
      internal VirtualSwitchInterop GetVirtualSwitch(string virtualSwitchId, string hostId, string networkSystemId)
      {
         VirtualSwitchInterop virtualSwitch = null;
         var hostVirtualSwitchList = GetHostVirtualSwitchList(hostId);
         foreach (var hostVirtualSwitch in hostVirtualSwitchList)
         {
            var virtualSwitch2 = InitVirtualSwitch(hostVirtualSwitch, networkSystemId, hostId);
            if (virtualSwitch2.Id == virtualSwitchId)
            {
               virtualSwitch = virtualSwitch2;
               break;
            }
         }

         return virtualSwitch;
      }

      /// <summary>
      /// Returns the distributed switches reachable through the host's networks; the host moRef
      /// becomes the starting point of the walk in GetDvNetworkFilterSpec.
      /// </summary>
      public IEnumerable<DistributedSwitchInterop> GetDVS(VMHostInterop host)
      {
         return GetDistributedSwitch(
            InteropHelper.ConvertToMoRef(host.Id));
      }

      /// <summary>
      /// Lazy wrapper around the array overload of GetDistributedSwitchById that drops null
      /// entries.
      /// </summary>
      private IEnumerable<DistributedSwitchInterop> GetDistributedSwitchByIdList(string[] idList)
      {
         var distList = GetDistributedSwitchById(idList);
         foreach (var dist in distList)
         {
            if (dist != null)
            {
               yield return dist;
            }
         }
      }

      public DistributedSwitchInterop GetDistributedSwitchById(string id)
      {
         // Distributed-switch lookups share this API version 4.0 check before any query.
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

         DistributedSwitchImpl dvSwitchInfo = null;

         // create client
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         // Runs one RetrieveProperties call with the by-id filter spec. Among the returned
         // objects, a datacenter supplies the datacenter id, and a switch object supplies its
         // config and reference. When several objects of a kind come back, the last one wins.
         var propCollectorRef = new EvteTo.Vim.PropertyCollector(vimClient,
            vimClient.ServiceContent.PropertyCollector);

         // construct search specification to search the switch by id
         EvteTo.Vim.PropertyFilterSpec filterSpec =
            GetDistributedSwitchByIdFilterSpec(id);

         EvteTo.Vim.ObjectContent[] vdsContentArray;
         try
         {
            vdsContentArray = propCollectorRef.RetrieveProperties(new[] { filterSpec });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkService_GetDistributedSwitchById_ViError", e);
         }

         if (vdsContentArray != null)
         {
            string datacenterId = null;
            EvteTo.Vim.DVSConfigInfo dvsConfigInfo = null;
            string dvsUid = null;

            // Loop through switches
            foreach (EvteTo.Vim.ObjectContent vdsContent in vdsContentArray)
            {
               // Resolves the view class for the object's type, so switch subtypes are recognised
               // as well as the base switch type.
               Type viewType = EvteTo.Vim.ViewBase.GetViewType(vdsContent.Obj.Type);
               if (vdsContent.Obj.Type == DatacenterImpl.ClassInfo.TypeName)
               {
                  datacenterId = vdsContent.Obj.ToString();
               }
               else if (vdsContent.Obj.Type == DistributedSwitchImpl.ClassInfo.TypeName ||
                        viewType.IsSubclassOf(typeof(EvteTo.Vim.DistributedVirtualSwitch)))
               {
                  Dictionary<string, object> props = MoGetterHelper.ExtractProperties(vdsContent.PropSet);
                  // A missing "config" key makes this dictionary lookup throw
                  // KeyNotFoundException.
                  dvsConfigInfo = (EvteTo.Vim.DVSConfigInfo)props["config"];
                  dvsUid = vdsContent.Obj.ToString();
               }
            }

            // The result is built only when both the config and the switch reference were found;
            // otherwise the method returns null.
            if (dvsConfigInfo != null && !string.IsNullOrEmpty(dvsUid))
            {
               // Only the EvteTo-specific config carries a maximum MTU; other switch types get
               // null.
               int? maxMtu = dvsConfigInfo is EvteTo.Vim.EvteToDVSConfigInfo
                  ? ((dvsConfigInfo as EvteTo.Vim.EvteToDVSConfigInfo).MaxMtu as int?)
                  : null;

               // The name is decoded with MoServiceImpl.DecodeViName, and the last argument is
               // passed as null.
               dvSwitchInfo =
                  new DistributedSwitchImpl(_client, dvsUid, dvsConfigInfo.Uuid, MoServiceImpl.DecodeViName(dvsConfigInfo.Name),
                                          dvsConfigInfo.Description, maxMtu,
                                          dvsConfigInfo.NumPorts, datacenterId, null);
            }
         }
         return dvSwitchInfo;
      }

      internal string GetDatacenterIdByDistributedNetworkId(EvteTo.Vim.ManagedObjectReference moRef)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

         // create client
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         var propCollectorRef = new EvteTo.Vim.PropertyCollector(vimClient,
            vimClient.ServiceContent.PropertyCollector);

         // Walks up from the given object through its parents. Only the Datacenter type has a
         // PropertySpec, and it has no paths, so each result is just a datacenter reference.
         var filterSpec = new EvteTo.Vim.PropertyFilterSpec();

         #region PropertySpec

         var propertySpec1 = new EvteTo.Vim.PropertySpec
         {
            Type = DatacenterImpl.ClassInfo.TypeName
         };

         #endregion

         var traversalSpec1 = new EvteTo.Vim.TraversalSpec
         {
            Name = "parentSpec",
            Type = "ManagedEntity",
            Path = "parent",
            Skip = false,
            SelectSet = new[] { new EvteTo.Vim.SelectionSpec() }
         };
         traversalSpec1.SelectSet[0].Name = "parentSpec";

         var objectSpec1 = new EvteTo.Vim.ObjectSpec()
         {
            Skip = false,
            Obj = moRef,
            SelectSet = new[] { traversalSpec1 }
         };

         filterSpec.PropSet = new[] { propertySpec1 };
         filterSpec.ObjectSet = new[] { objectSpec1 };

         EvteTo.Vim.ObjectContent[] containers;
         try
         {
            containers = propCollectorRef.RetrieveProperties(new[] { filterSpec });
         }
         catch (Exception e)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkService_GetDatacenterUidByDistributedSwitchId_ViError", e);
         }

         // A datacenter ancestor must exist: a null or empty result makes this indexing throw.
         return containers[0].Obj.ToString();
      }

      private IEnumerable<DistributedSwitchInterop> GetDistributedSwitch(EvteTo.Vim.ManagedObjectReference containerMoRef)
      {
         // Drops null entries from the batch result. The method is lazy, so the server is queried
         // only on first enumeration.
         var distList = GetDistributedSwitchBatch(containerMoRef);
         foreach (var dist in distList)
         {
            if (dist != null)
            {
               yield return dist;
            }
         }
      }

      /// <summary>
      /// Ids of the hosts of type T in the datacenter.
      /// </summary>
      private HashSet<string> GetResourceIdSet<T>(DatacenterInterop datacenter) where T : VMHostInterop
      {
         // The HashSet keeps each host id once, even if the inventory query returns a host more
         // than once.
         var idSet = new HashSet<string>();
         foreach (var host in _client.InventoryService.GetVMHost(null, null, new List<VIContainerInterop> { datacenter }, true, null, null, null, null))
         {
            // Hosts that are not of type T are skipped.
            if (host is T)
            {
               idSet.Add(host.Id);
            }
         }
         return idSet;
      }

      /// <summary>
      /// The distributed switches reachable from the container, one entry per switch.
      /// </summary>
      private IEnumerable<DistributedSwitchInterop> GetDistributedSwitchBatch(EvteTo.Vim.ManagedObjectReference containerMoRef)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

         var idList = new List<string>();
         // One query with GetDvNetworkFilterSpec in switch mode. The results mix datacenters, port
         // groups and switches, so only switch-type objects, or their subtypes, become ids.
         var contents = _client.QueryService.RetrieveProperties(new[] { GetDvNetworkFilterSpec(containerMoRef, false) });
         if (contents != null)
         {
            foreach (EvteTo.Vim.ObjectContent content in contents)
            {
               if (content.Obj.Type == DistributedSwitchImpl.ClassInfo.TypeName ||
                   EvteTo.Vim.ViewBase.GetViewType(content.Obj.Type).IsSubclassOf(typeof(EvteTo.Vim.DistributedVirtualSwitch)))
               {
                  idList.Add(content.Obj.ToString());
               }
            }
         }
         // Each collected id is then loaded through the array overload of
         // GetDistributedSwitchById; an empty list is passed on as an empty array.
         return GetDistributedSwitchById(idList.ToArray());
      }
   }
}

/*
 * Looks up, creates, updates and removes host port groups, and looks up distributed port groups,
 * for one vSphere client connection. The public GetVirtualPortGroup entry point splits the
 * requested ids into distinguished-name uids and plain ids, streams matching port groups from
 * every requested container, and then filters that stream by name, id and uid. Standard port
 * groups come from a host's port group list, converted into VirtualPortGroupImpl objects;
 * distributed ones are fetched through property collector filter specs. Most lookups are C#
 * iterators, so no server call happens until the caller enumerates the result, and errors met
 * while enumerating are passed to the error service. Changes go through a HostNetworkSystem built
 * from the network system id stored on a switch or port group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using ManagedObjectNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// All V2+ operations for VirtualNetwork domain
   /// </summary>
   public partial class VirtualNetworkServiceImpl : VirtualNetworkService
   {
      private const int IPv6_DEFAULT_PREFIX_LENGTH = 64;
      private const string MANUAL_IPv6_ADDRESS_TYPE = "manual";

      /// <summary>
      /// The connection every call goes through: its ConnectionId tags error messages and builds
      /// distinguished names, its ViNetClient backs HostNetworkSystem and Network objects, and its
      /// QueryService runs property retrievals.
      /// </summary>
      private readonly VimClient _client;

      public VirtualNetworkServiceImpl(VimClient client)
      {
         _client = client;
      }

      #region VirtualPortGroup

      /// <summary>
      /// Ids that DistinguishedName.IsDistinguishedName accepts become uids and the rest become
      /// plain ids. Only the plain ids steer the container lookup, while both lists, together with
      /// the names, are applied afterwards as filters on the resulting stream.
      /// </summary>
      public IEnumerable<VirtualPortGroupBaseInterop> GetVirtualPortGroup(string[] nameList, string[] idList, List<VIObjectInterop> containerList, bool standard, bool distributed)
      {
         List<string> uidList;
         List<string> simpleIdList;

         SeparateIdList(idList, out uidList, out simpleIdList);

         var stream = GetVirtualPortGroup(simpleIdList, containerList, standard, distributed);

         stream = FilterStreamByIdName(stream, nameList, simpleIdList, uidList);

         return stream;
      }

      /// <summary>
      /// Gets VirtualPortGroup by  mixed id list
      /// </summary>
      /// <param name="simpleIdList">a mixed list of MoRefIds and Uids</param>
      /// <param name="standard">should lookup for standard PG</param>
      /// <param name="distributed">should lookup for distributed PG</param>
      /// <param name="containerList">PGs are looked-up only in the input containers</param>
      /// <returns></returns>
      public IEnumerable<VirtualPortGroupBaseInterop> GetVirtualPortGroup(List<string> simpleIdList, List<VIObjectInterop> containerList, bool standard, bool distributed)
      {
         // This list is used to prevent returning duplicated port groups
         var portgroupUidList = new List<string>();

         // We want to get distributed PGs even if a list of standard PG ids is entered.
         standard = standard && (simpleIdList == null || simpleIdList.Count == 0);

         // A null container list becomes a one-element list holding null, so the loop below runs
         // once and hands null to both lookups as the container.
         if (containerList == null)
         {
            containerList = CommonUtil.CreateSingleElementList<VIObjectInterop>(null);
         }

         // This is computed once for the whole call and only matters when the container is null;
         // in that case distributed port groups are fetched one by one from the id list instead of
         // through a container query.
         var retriveByFullIds = MoServiceImpl.CanRetriveByFullIds(simpleIdList);

         // Port groups from all containers share one uid list, so a port group reachable from two
         // containers, such as a host and its datacenter, is yielded only the first time it is
         // seen.
         foreach (var container in containerList)
         {
            // If a container is specified then it should be a valid port group container
            if (container == null || TryValidateVirtualPortGroupContainer(container))
            {
               // A VirtualSwitchInterop container is searched only for standard port groups. Every
               // other valid container, and null, is searched for distributed port groups first.
               if (distributed && !(container is VirtualSwitchInterop))
               {
                  IEnumerable<DistributedPortGroupInterop> distributedPortgroup = (retriveByFullIds && container == null)
                     ? GetDistributedPortgroupByIdList(simpleIdList.ToArray())
                     : GetDistributedPortgroup(container);

                  bool containerNotFound = false;

                  if (distributedPortgroup != null)
                  {
                     // The enumerator is driven by hand rather than with foreach because C#
                     // forbids yield return inside a try block that has catch clauses. Each step
                     // fetches one item inside the try and yields it after the try ends.
                     var enumerator = distributedPortgroup.GetEnumerator();
                     if (enumerator != null)
                     {
                        while (true)
                        {
                           VirtualPortGroupBaseInterop portgroup = null;

                           try
                           {
                              // MoveNext runs inside a terminating error callback scope, and the
                              // catches below handle any ManagedObjectNotFound or VimException
                              // raised while the next item is fetched.
                              using (ErrorCallbackScope.CreateTerminatingScope())
                              {
                                 if (enumerator.MoveNext())
                                 {
                                    portgroup = enumerator.Current;
                                 }
                              }
                           }
                           catch (ManagedObjectNotFound ex)
                           {
                              // With a named container, the failure is reported as an
                              // invalid-argument error naming that container. With a null
                              // container, the failure came from an id lookup, and the original
                              // exception is reported as it is.
                              if (container != null)
                              {
                                 // If one container is not found only issue a warning
                                 CoreServiceFactory.CoreService.ErrorService.ProcessError(
                                    ExceptionHelper.CreateServerWrapperException("Client20_VirtualNetworkServiceImpl_GetVirtualPortGroup_ContainerNotFound",
                                       ErrorCategory.InvalidArgument,
                                       null,
                                       ex,
                                       typeof (VimException),
                                       ResourceHelper.ResourceService,
                                       _client.ConnectionId,
                                       container.Name
                                    )
                                 );
                              }
                              else
                              {
                                 // In the case where ObjectReference id is specified and container is null.
                                 CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                              }

                              // Setting the flag and breaking ends this container's distributed
                              // results. Through the continue below, it also skips the container's
                              // standard lookup, and the loop moves on to the next container.
                              containerNotFound = true;
                              break;
                           }
                           catch (VimException ex)
                           {
                              CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                              containerNotFound = true;
                              break;
                           }

                           // A null item ends the sequence, whether MoveNext returned false or the
                           // current item itself was null.
                           if (portgroup == null)
                           {
                              break;
                           }

                           // For example, if a host and its datacenter both produce uid U, U is
                           // recorded and yielded the first time, and the second occurrence is
                           // dropped.
                           if (!portgroupUidList.Contains(portgroup.Uid))
                           {
                              portgroupUidList.Add(portgroup.Uid);
                              yield return portgroup;
                           }
                        }
                     }
                  }

                  if (containerNotFound)
                  {
                     continue;
                  }
               }

               // This branch is reached only when no plain ids were given, because standard was
               // cleared at the top of the method otherwise.
               if (standard)
               {
                  IEnumerable<VirtualPortGroupInterop> standardPortgroup = null;

                  // Unlike the distributed branch, a VimException here is reported and the
                  // container's standard results are treated as empty, without skipping anything
                  // else.
                  try
                  {
                     standardPortgroup = GetStandardPortGroup(container);
                  }
                  catch (VimException ex)
                  {
                     CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                  }

                  if (standardPortgroup != null)
                  {
                     foreach (var portgroup in standardPortgroup)
                     {
                        if (!portgroupUidList.Contains(portgroup.Uid))
                        {
                           portgroupUidList.Add(portgroup.Uid);
                           yield return portgroup;
                        }
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Gets standard PG from container.  
      /// This is a Template Method. It is a base method for all standard PG gets.
      /// </summary>  
      private IEnumerable<VirtualPortGroupInterop> GetStandardPortGroup(VIObjectInterop container)
      {
         // The result stays null for a distributed switch container or any unlisted type, and the
         // caller then adds no standard port groups. A null container takes the datacenter branch,
         // so the datacenter overload receives null.
         IEnumerable<VirtualPortGroupInterop> virtualPortGroupEnumerable = null;

         if (container == null || container is DatacenterInterop)
         {
            virtualPortGroupEnumerable = GetVirtualPortGroup((DatacenterInterop)container);
         }
         else if (container is VMHostInterop)
         {
            virtualPortGroupEnumerable = GetVirtualPortGroup((VMHostInterop)container);
         }
         else if (container is VirtualMachineInterop)
         {
            virtualPortGroupEnumerable = GetVirtualPortGroup((VirtualMachineInterop)container);
         }
         else if (container is VirtualSwitchBaseInterop)
         {
            if (container is VirtualSwitchInterop)
            {
               virtualPortGroupEnumerable = GetVirtualPortGroup((VirtualSwitchInterop)container, null);
            }
         }

         return virtualPortGroupEnumerable;
      }

      /// <summary>
      /// A null stream is returned unchanged. Each criterion goes through CommonUtil.FilterStream
      /// on the property named here, and the uid filter passes an extra true argument. A null name
      /// list skips the name filter, and the id and uid filters are also skipped when their lists
      /// are empty.
      /// </summary>
      static IEnumerable<T> FilterStreamByIdName<T>(IEnumerable<T> stream, string[] nameList, List<string> idList, List<string> uidList)
      {
         var filteredStream = stream;

         if (stream != null)
         {
            if (nameList != null)
            {
               filteredStream = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(stream, "Name", nameList);
            }

            if (idList != null && idList.Count > 0)
            {
               filteredStream = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(stream, "Id", idList);
            }

            if (uidList != null && uidList.Count > 0)
            {
               filteredStream = EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(stream, "Uid", uidList, true);
            }
         }

         return filteredStream;
      }

      /// <summary>
      /// Splits mixed id list into Uids and Ids. . This is necessay for GetVirtualPortGroup method 
      /// </summary>
      private static void SeparateIdList(IEnumerable<string> mixedIdList, out List<string> uidList, out List<string> idList)
      {
         // Both lists are created even for null input, so callers can test Count without a null
         // check; ids keep their input order within each list.
         idList = new List<string>();
         uidList = new List<string>();

         if (mixedIdList != null)
         {
            foreach (var id in mixedIdList)
            {
               if (DistinguishedName.IsDistinguishedName(id))
               {
                  uidList.Add(id);
               }
               else
               {
                  idList.Add(id);
               }
            }
         }
      }

      /// <summary>
      /// An invalid type is reported through the error service as an invalid-argument error naming
      /// its runtime type, and false makes the caller skip that container. Null never reaches here,
      /// because the caller checks it first and GetType would otherwise throw.
      /// </summary>
      private bool TryValidateVirtualPortGroupContainer(VIObjectInterop container)
      {
         var isContainerValid = true;

         // The accepted types are host, datacenter, virtual machine and any switch base type. A
         // distributed switch passes here and is then searched only for distributed port groups.
         if (!(container is VMHostInterop) &&
             !(container is DatacenterInterop) &&
             !(container is VirtualMachineInterop) &&
             !(container is VirtualSwitchBaseInterop))
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(
               ExceptionHelper.CreateClientSideException("Client20_VirtualNetworkServiceImpl_GetVirtualPortGroup_InvalidContainerType",
                  ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  container.GetType().Name)
            );

            isContainerValid = false;
         }

         return isContainerValid;
      }

      /// <summary>
      /// The port groups of the VM's host that the VM's network adapters are connected to.
      /// </summary>
      public IEnumerable<VirtualPortGroupInterop> GetVirtualPortGroup(VirtualMachineInterop vm)
      {
         // Wrapping GetVmVirtualPortGroup in an iterator of its own defers that call until the
         // result is first enumerated.
         foreach (var pg in GetVmVirtualPortGroup(vm))
         {
            yield return pg;
         }
      }

      public IEnumerable<VirtualPortGroupInterop> GetVirtualPortGroup(VMHostInterop vmHost)
      {
         // The network system id is resolved from the host id so that each produced port group
         // carries it and can later be updated or removed through that network system.
         return HostPortGroupListToVirtualPortGroupList(
            vmHost.Id,
            GetNetworkSystemIdByHostId(vmHost.Id),
            GetHostPortGroupList(vmHost.Id));
      }

      public IEnumerable<VirtualPortGroupInterop> GetVirtualPortGroup(VirtualSwitchInterop virtualSwitch, string name)
      {
         // The cast to VirtualSwitchImpl is needed to reach the network system id, so any other
         // VirtualSwitchInterop implementation fails here with InvalidCastException.
         return GetVirtualPortGroup(
            virtualSwitch.Key,
            ((VirtualSwitchImpl)virtualSwitch).NetworkSystemId,
            virtualSwitch.VMHostId,
            name);
      }

      public VirtualPortGroupInterop NewVirtualPortGroup(VirtualSwitchInterop virtualSwitch, string name, int? vLanId)
      {
         // The port group is created first and then read back from the host by switch and name.
         // The first match is returned, so the caller gets server state rather than the requested
         // values.
         CreatePortGroup(virtualSwitch, name, vLanId);
         return CommonUtil.CollectStreamToArray(GetVirtualPortGroup(virtualSwitch, name))[0];
      }

      public void RemoveVirtualPortGroup(VirtualPortGroupInterop virtualPortGroup)
      {
         // The host network system removes port groups by name, so both the stored network system
         // id and the current name must still be valid.
         RemovePortGroup(InteropHelper.ConvertToMoRef(((VirtualPortGroupImpl)virtualPortGroup).NetworkSystemId),
            virtualPortGroup.Name);
      }

      public VirtualPortGroupInterop SetVirtualPortGroup(VirtualPortGroupInterop virtualPortGroup, string name, int? vLanId)
      {
         // The port group is re-read from the host by switch, network system, host and current
         // name, so the spec below starts from server values rather than from a possibly stale
         // object.
         var portGroup = CommonUtil.CollectStreamToArray(GetVirtualPortGroup(
            virtualPortGroup.VirtualSwitchId,
            ((VirtualPortGroupImpl)virtualPortGroup).NetworkSystemId,
            virtualPortGroup.VMHostId,
            virtualPortGroup.Name));

         // Exactly one match is required; zero or several matches raise an object-not-found client
         // error before anything is changed.
         if (portGroup != null && portGroup.Length == 1)
         {
            virtualPortGroup = portGroup[0];
         }
         else
         {
            throw ExceptionHelper.CreateClientSideException("Client20_VMHostServiceImpl_SetVirtualPortGroup_ObjectNotFound",
                  ErrorCategory.ObjectNotFound,
                  null,
                  null,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId);
         }

         // A null or empty name keeps the current name, and a null VLAN keeps the current VLAN.
         // For example, name null with vLanId 10 keeps the name and sets VLAN 10. Passing a null
         // switch makes the spec take the port group's own switch name.
         var spec = InitializePortGroupSpec(string.IsNullOrEmpty(name) ? virtualPortGroup.Name : name,
            null,
            vLanId.HasValue ? vLanId.Value : virtualPortGroup.VLanId,
            virtualPortGroup);

         var networkSystemId = ((VirtualPortGroupImpl) virtualPortGroup).NetworkSystemId;

         var networkSystem = new HostNetworkSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(networkSystemId));

         // The update is addressed by the old name. The result is then re-read under the new name,
         // or under the old one when no new name was given.
         networkSystem.UpdatePortGroup(virtualPortGroup.Name, spec);

         return CommonUtil.CollectStreamToArray(GetVirtualPortGroup(
            virtualPortGroup.VirtualSwitchId,
            networkSystemId,
            virtualPortGroup.VMHostId,
            string.IsNullOrEmpty(name) ? virtualPortGroup.Name : name))[0];
      }

      public IEnumerable<VirtualPortGroupInterop> GetVirtualPortGroup(string virtualSwitchKey, string networkSystemId, string hostId, string name)
      {
         // Because this method is an iterator, nothing is fetched until enumeration starts; the
         // whole host port group list is then read before any filtering.
         var pgTypeList = HostPortGroupListToVirtualPortGroupList(
            hostId,
            networkSystemId,
            GetHostPortGroupList(hostId));

         // The switch filter keeps port groups whose uid contains the switch key, ignoring case.
         if (virtualSwitchKey != null)
         {
            // Filter by VSwitch
            pgTypeList = pgTypeList.Where(
               portgroup => portgroup.Uid.IndexOf(virtualSwitchKey, StringComparison.OrdinalIgnoreCase) > -1);
         }

         if (name != null)
         {
            // The name match uses string.Equals, which is exact and case-sensitive, unlike the
            // switch key match above.
            pgTypeList = pgTypeList.Where(portgroup => portgroup.Name.Equals(name));
         }

         foreach (var pgType in pgTypeList)
         {
            yield return pgType;
         }
      }

      private IEnumerable<VirtualPortGroupInterop> HostPortGroupListToVirtualPortGroupList(string hostId, string networkSystemId, IEnumerable<HostPortGroup> hostPortGroupList)
      {
         foreach (var portGroup in hostPortGroupList)
         {
            // Each host port group is converted in turn, and the converted sequence stays lazy.
            yield return HostPortGroupToVirtualPortGroup(portGroup, hostId, networkSystemId);
         }
      }

      private VirtualPortGroupInterop HostPortGroupToVirtualPortGroup(HostPortGroup hostPortGroup, string hostId, string networkSystemId)
      {
         VirtualPortGroupInterop virtualPortGroup = null;

         // A null host port group produces a null element rather than being skipped.
         if (hostPortGroup != null)
         {
            // The raw host port group is passed last, so the result keeps the server object
            // alongside the copied key, ports, VLAN, switch name and name.
            virtualPortGroup = new VirtualPortGroupImpl(hostPortGroup.Key,
            HostPortGroupPortToPortGroupPort(hostPortGroup.Port),
            hostPortGroup.Spec.VlanId,
            hostPortGroup.Spec.VswitchName,
            hostPortGroup.Spec.Name,
            networkSystemId,
            hostId,
            hostPortGroup.Vswitch,
            _client,
            hostPortGroup);
         }

         return virtualPortGroup;
      }

      private static PortGroupPortInterop[] HostPortGroupPortToPortGroupPort(IEnumerable<HostPortGroupPort> hostPortGroupPortList)
      {
         List<PortGroupPortInterop> portGroupPortList = new List<PortGroupPortInterop>();

         if (hostPortGroupPortList != null)
         {
            foreach (var hostPortGroupPate in hostPortGroupPortList)
            {
               portGroupPortList.Add(
                  new PortGroupPortImpl(
                     hostPortGroupPate.Key,
                     hostPortGroupPate.Type,
                     hostPortGroupPate.Mac));
            }
         }

         // An absent or empty port list becomes null, not an empty array.
         return portGroupPortList.Count != 0 ? portGroupPortList.ToArray() : null;
      }

      private void CreatePortGroup(VirtualSwitchInterop virtualSwitch, string name, int? vLanId)
      {
         // Because a null port group is passed, the name must be non-null here, and the VLAN
         // defaults to 0 when vLanId is null.
         var spec = InitializePortGroupSpec(name, virtualSwitch, vLanId, null);

         var networkSystem = new HostNetworkSystem(_client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(((VirtualSwitchImpl)virtualSwitch).NetworkSystemId));
         networkSystem.AddPortGroup(spec);
      }

      private static HostPortGroupSpec InitializePortGroupSpec(string name, VirtualSwitchInterop virtualSwitch, int? vLanId, VirtualPortGroupInterop portGroup)
      {
         var spec = new HostPortGroupSpec();

         // When name is null, the port group's name is used, which requires portGroup to be
         // non-null. Likewise, the switch name falls back to the port group when no switch is
         // given.
         spec.Name = name ?? portGroup.Name;

         spec.VswitchName = virtualSwitch != null ? virtualSwitch.Name : portGroup.VirtualSwitchName;

         // The VLAN is chosen in this order: the explicit value, then the existing port group's
         // VLAN, then 0. For example, vLanId null with an existing VLAN of 20 keeps 20, and vLanId
         // null with no port group gives 0.
         if (vLanId.HasValue)
         {
            spec.VlanId = vLanId.Value;
         }
         else if (portGroup != null)
         {
            spec.VlanId = portGroup.VLanId;
         }
         else
         {
            spec.VlanId = 0;
         }

         // A new, empty HostNetworkPolicy is set on every spec, updates included, instead of
         // copying the existing port group's policy.
         spec.Policy = new HostNetworkPolicy();

         return spec;
      }

      private void RemovePortGroup(ManagedObjectReference networkSystemRef, string name)
      {
         var hostNetworkSystem = new HostNetworkSystem(_client.ConnectivityService.ViNetClient, networkSystemRef);
         hostNetworkSystem.RemovePortGroup(name);
      }

      #endregion

      private IEnumerable<DistributedPortGroupInterop> GetDistributedPortgroupByIdList(string[] idList)
      {
         // Ids whose lookup returns null are skipped, so the result can be shorter than the id
         // list. Each id costs its own query when the sequence is enumerated.
         foreach (var id in idList)
         {
            var distributedPortGroup = GetDistributedPortgroupById(id);

            if (distributedPortGroup != null)
            {
               yield return distributedPortGroup;
            }
         }
      }

      public DistributedPortGroupInterop GetDistributedPortgroupById(string id)
      {
         // Distributed port groups need API version 4.0, and the version check runs before any
         // query is built.
         _client.ConnectivityService.TryValidateApiVersionSupported(4,0);
         DistributedPortGroupInterop result = null;

         var objectspec = GetDistributedPortgroupByIdFilterSpec(id);

         // Only the first retrieved port group is used, and null is returned when nothing matches.
         var DistributedPortGroup = CommonUtil.CollectStreamToArray(GetDistributedPortgroupList(objectspec, true));

         if (DistributedPortGroup != null && DistributedPortGroup.Length > 0)
         {
            result = DistributedPortGroup[0];
         }

         return result;
      }

      /// <summary>
      /// Gets port groups by network id.
      /// </summary>
      /// <param name="id">Distributed network id.</param>
      /// <returns>Port group that has the given id.</returns>
      public IEnumerable<VirtualPortGroupBaseInterop> GetVirtualPortgroupBaseByNetworkId(string id)
      {
         IEnumerable<VirtualPortGroupBaseInterop> result;

         // A single-object filter spec retrieves the network with all of its properties.
         var objectspec = GetNetworkByIdFilterSpec(id);

         var propertyFilterSpecs = new PropertyFilterSpec[1];
         propertyFilterSpecs[0] = objectspec;
         var networks = _client.QueryService.RetrieveProperties(propertyFilterSpecs);

         // If the network exists
         if (networks != null && networks.Length == 1)
         {
            // If the network is a distributed port group.
            if (DistributedPortGroupImpl.ClassInfo.TypeName.Equals(networks[0].Obj.Type, StringComparison.OrdinalIgnoreCase))
            {
               // A distributed port group is reloaded by its own id; the single-element array
               // holds null if that lookup finds nothing.
               result = new[] { GetDistributedPortgroupById(InteropHelper.ConvertToStringId(networks[0].Obj)) };
            }
            //Else the network is a standard network.
            else
            {
               //Generate the associated hosts list.
               var networkObj = new Network(_client.ConnectivityService.ViNetClient, networks[0].Obj);
               // The retrieved content is attached to the view before its Host and Name values are
               // read below.
               networkObj.SetViewData(networks[0], null);
               var vmHosts = new List<VIObjectInterop>();
               foreach (var vmHostMoRef in networkObj.Host)
               {
                  var vmHostId = InteropHelper.ConvertToStringId(vmHostMoRef);
                  // Each host moref becomes a distinguished-name id built from the connection id,
                  // the "VMHost" type and the moref id, so a VMHostImpl can be created from that
                  // id alone.
                  var vmHostDnId = DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", vmHostId);
                  vmHosts.Add(new VMHostImpl(vmHostDnId) as VIObjectInterop);
               }

               // The standard network is matched by name across every host attached to it, with
               // the distributed lookup turned off. The result is lazy, so the hosts are queried
               // only when it is enumerated.
               result = GetVirtualPortGroup(new[] { networkObj.Name }, null, vmHosts, true, false);
            }
         }
         //Else the network does not exist
         else
         {
            // Zero results and more than one result both give null.
            result = null;
         }

         return result;
      }

      private PropertyFilterSpec GetNetworkByIdFilterSpec(string id)
      {
         var reference = InteropHelper.ConvertToMoRef(id);
         var objectspec = new PropertyFilterSpec();

         var propSpec = new PropertySpec();
         propSpec.Type = reference.Type;
         propSpec.All = true;

         var objSpec = new ObjectSpec();
         // Skip is false so the referenced object itself is included, and All on the property spec
         // returns every property of its type.
         objSpec.Skip = false;
         objSpec.Obj = reference;

         objectspec.PropSet = new[] { propSpec };
         objectspec.ObjectSet = new[] { objSpec };

         return objectspec;
      }

      private IEnumerable<DistributedPortGroupInterop> GetDistributedPortgroup(VIObjectInterop container)
      {
         _client.ConnectivityService.TryValidateApiVersionSupported(4,0);

         // A null container gives a null moref, and that null is passed to the generic filter
         // below.
         var moref = (container == null) ? null : InteropHelper.ConvertToMoRef(container.Id);

         PropertyFilterSpec propertyFilterSpec;

         // A distributed switch container is queried by switch; every other container, or null,
         // goes through the generic distributed network filter.
         if (moref != null && container is DistributedSwitchInterop)
         {
            propertyFilterSpec = GetDistributedPortgroupByDvSwitchIdFilterSpec(moref);
         }
         else
         {
            propertyFilterSpec = GetDvNetworkFilterSpec(moref, true);
         }

         // Datacenter data is requested only for a real container that is not itself a datacenter.
         var extractDatacenterData = container != null && !(container is DatacenterInterop);

         return GetDistributedPortgroupList(propertyFilterSpec, extractDatacenterData);
      }

      /// <summary>
      /// Maps each network moref string to the string of the datacenter that lists it, ignoring
      /// contents that are not datacenters. If two datacenters list the same network, the later one
      /// wins.
      /// </summary>
      private Dictionary<string, string> ExtractDatacenterNetworkFromContentList(IEnumerable<ObjectContent> contentList)
      {
         var datacenterNetworkList = new Dictionary<string, string>();

         if (contentList != null)
         {
            foreach (var content in contentList)
            {
               ExtractDatacenterNetworkFromContent(datacenterNetworkList, content);
            }
         }

         return datacenterNetworkList;
      }

      private static void ExtractDatacenterNetworkFromContent(Dictionary<string, string> datacenterNetworkList, ObjectContent objectContent)
      {
         // The type name is compared with ==, which is exact and case-sensitive, unlike the
         // case-insensitive type check in GetVirtualPortgroupBaseByNetworkId.
         if (objectContent.Obj.Type == DatacenterImpl.ClassInfo.TypeName)
         {
            var properties = MoGetterHelper.ExtractProperties(objectContent.PropSet);

            if (properties.ContainsKey("network"))
            {
               // A datacenter without a network property adds nothing.
               var networkList = (ManagedObjectReference[])properties["network"];

               foreach (var network in networkList)
               {
                  datacenterNetworkList[network.ToString()] = objectContent.Obj.ToString();
               }
            }
         }
      }

      internal DistributedPortGroupPortBinding GetPortBindingFromDistributedPortGroupType(DistributedVirtualPortgroupPortgroupType portgroupType)
      {
         DistributedPortGroupPortBinding portBinding;

         // Any value outside the three known port group types falls back to Static, the same
         // result as earlyBinding.
         switch (portgroupType)
         {
            case DistributedVirtualPortgroupPortgroupType.earlyBinding: portBinding = DistributedPortGroupPortBinding.Static; break;
            case DistributedVirtualPortgroupPortgroupType.lateBinding: portBinding = DistributedPortGroupPortBinding.Dynamic; break;
            case DistributedVirtualPortgroupPortgroupType.ephemeral: portBinding = DistributedPortGroupPortBinding.Ephemeral; break;
            default: portBinding = DistributedPortGroupPortBinding.Static; break;
         }

         return portBinding;
      }
   }
}

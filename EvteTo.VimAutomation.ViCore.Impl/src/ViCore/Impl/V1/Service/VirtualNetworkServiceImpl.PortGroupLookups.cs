/*
 * These members of the virtual network service turn property-collector results into host ids and
 * port-group objects. GetHostIdByNetworkSystemId scans hosts for the one that owns a network
 * system. GetVmVirtualPortGroup matches a VM's network adapters to its host's standard port
 * groups. GetVirtualPortGroup and GetDistributedPortgroupList stream standard and distributed port
 * groups, and the distributed list adds a datacenter id where one can be mapped. The methods that
 * return IEnumerable are iterators, so their server queries run only once the caller starts
 * enumerating.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using Vim = EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
   using EvteTo.Vim;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;

   public partial class VirtualNetworkServiceImpl : VirtualNetworkService
   {
      internal string GetHostIdByNetworkSystemId(string networkSystemId)
      {
         string hostId = null;

         // Only the network-system reference is requested, so each host's PropSet holds just that
         // property and the cast below can assume a ManagedObjectReference.
         var moProperties = new Dictionary<string, ApiVersion>();
         moProperties.Add("configManager.networkSystem", ApiVersion.Vim50);
         var hosts = _client.QueryService.RetrieveContent(VMHostImpl.ClassInfo.TypeName, moProperties, null);

         var networkSystemMor = InteropHelper.ConvertToMoRef(networkSystemId);

         if (hosts != null)
         {
            foreach (var hostObject in hosts)
            {
               if (hostObject.PropSet != null)
               {
                  foreach (var prop in hostObject.PropSet)
                  {
                     var hostNetworkSystem = (ManagedObjectReference)prop.Val;
                     // Only the reference Value is compared; the managed object type is ignored.
                     if (hostNetworkSystem.Value == networkSystemMor.Value)
                     {
                        hostId = InteropHelper.ConvertToStringId(hostObject.Obj);
                        break;
                     }
                  }
               }
            }
         }

         // Stays null when the query returned no hosts or no host referenced the given network
         // system, and that case becomes a client-side error instead of a null result.
         if (hostId == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualNetworkServiceImpl_GetVmHostByNetworkSystemRef_HostNotFound",
               ErrorCategory.Undefined, null, null, typeof(ViError),
               ResourceHelper.ResourceService, _client.ConnectionId);
         }

         return hostId;
      }

      /// <summary>
      /// Lazily yields the host port groups that the VM's network adapters are attached to, matched
      /// by network name against the VM's host.
      /// </summary>
      private IEnumerable<VirtualPortGroupInterop> GetVmVirtualPortGroup(VirtualMachineInterop vm)
      {
         var hostObject = this.GetHostSystemProperties(
            ((EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine)vm).VMHostId,
            new[] { "config.network.portgroup", "configManager.networkSystem" });

         // Falls back to an empty string, not null, when the host reports no network system, and
         // that value is passed on to each converted port group.
         var hostSysId = "";
         if (hostObject.ConfigManager != null && hostObject.ConfigManager.NetworkSystem != null)
         {
            hostSysId = hostObject.ConfigManager.NetworkSystem.ToString();
         }

         if (hostObject.Config != null
             && hostObject.Config.Network != null
             && hostObject.Config.Network.Portgroup != null)
         {
            // Adapters are fetched only when the host actually reported port groups.
            var networkAdapters =
               _client.VirtualDeviceService.GetVirtualDevice<NetworkAdapterInterop>(new[] { vm.Uid }, null, null, null);


            foreach (var networkAdapter in networkAdapters)
            {
               foreach (var portGroup in hostObject.Config.Network.Portgroup)
               {
                  // A match is a port-group key that ends with the adapter's network name; for
                  // example, a key ending in "VM Network" matches an adapter on "VM Network".
                  // Adapters with no network name are skipped.
                  if (!String.IsNullOrEmpty(networkAdapter.NetworkName) && portGroup.Key.EndsWith(networkAdapter.NetworkName))
                  {
                     yield return HostPortGroupToVirtualPortGroup(
                        portGroup, ((EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine)vm).VMHostId, hostSysId);
                     // Stops at the first matching port group, so each adapter yields at most one
                     // entry, and two adapters on the same network yield it twice.
                     break;

                  }
               }
            }
         }
      }

      private IEnumerable<VirtualPortGroupInterop> GetVirtualPortGroup(DatacenterInterop datacenter)
      {
         // A null datacenter passes a null id to the filter-spec builder.
         PropertyFilterSpec spec = GetVirtualNetworkFilterSpec(datacenter != null ? datacenter.Id : null);

         IEnumerable<ObjectContent> objectContents = _client.QueryService.RetrievePropertiesStream(spec);

         if (objectContents != null)
         {
            foreach (var objectContent in objectContents)
            {
               Dictionary<string, object> props = MoGetterHelper.ExtractProperties(objectContent.PropSet);

               // Hosts that lack either property still go to the converter, with a null array or
               // null id.
               HostPortGroup[] portGroups = props.ContainsKey("config.network.portgroup")
                                               ? (HostPortGroup[])props["config.network.portgroup"]
                                               : null;

               string hostSysId = props.ContainsKey("configManager.networkSystem")
                                     ? InteropHelper.ConvertToStringId((ManagedObjectReference)props["configManager.networkSystem"])
                                     : null;

               // The host id comes from the object reference's ToString, while the network-system
               // id uses ConvertToStringId.
               var hostId = objectContent.Obj.ToString();

               var portGroupList = HostPortGroupListToVirtualPortGroupList(hostId, hostSysId, portGroups);

               foreach (var virtualPortGroup in portGroupList)
               {
                  yield return virtualPortGroup;
               }
            }
         }
      }

      /// <summary>
      /// Performs one by-id lookup per element as the caller enumerates; a null idList fails on
      /// first enumeration.
      /// </summary>
      private IEnumerable<DistributedPortGroupInterop> GetDistributedPortgrpoup(string[] idList)
      {
         foreach (string id in idList)
         {
            yield return GetDistributedPortgroupById(id);
         }
      }

      /// <summary>
      /// Builds distributed port groups from a property stream. Any datacenter objects in the same
      /// stream are used to map each port group's reference to a datacenter id.
      /// </summary>
      private IEnumerable<DistributedPortGroupInterop> GetDistributedPortgroupList(
         PropertyFilterSpec propertyFilterSpec, bool extractDatacenterData)
      {
         var dvsPortgroups = new Dictionary<string, DistributedPortGroupInterop>();

         VimClient viNetClient = _client.ConnectivityService.ViNetClient;
         IEnumerable<ObjectContent> vimObjectList =
                 _client.QueryService.RetrievePropertiesStream(propertyFilterSpec);

         if (vimObjectList != null)
         {
            var datacenterNetworkMapping = new Dictionary<string, string>();

            if (extractDatacenterData)
            {
               // The stream is buffered into an array because it is enumerated twice: once to
               // build the mapping and once in the loop below.
               vimObjectList = CommonUtil.CollectStreamToArray(vimObjectList);
               datacenterNetworkMapping = ExtractDatacenterNetworkFromContentList(vimObjectList);
            }

            foreach (var vimObject in vimObjectList)
            {
               if (vimObject.Obj.Type == DatacenterImpl.ClassInfo.TypeName)
               {
                  // The datacenter objects were already consumed by the up-front mapping.
                  if (extractDatacenterData)
                  {
                     continue;
                  }

                  // In streaming mode the mapping grows as datacenters arrive, so only port groups
                  // that come later in the stream can receive a datacenter id.
                  ExtractDatacenterNetworkFromContent(datacenterNetworkMapping, vimObject);
                  continue;
               }

               if (vimObject.Obj.Type != DistributedPortGroupImpl.ClassInfo.TypeName)
               {
                  continue;
               }

               Dictionary<string, object> props = MoGetterHelper.ExtractProperties(vimObject.PropSet);

               // Indexing throws if the stream did not include the "key" property.
               string dvpgKey = (string)props["key"];

               // Skip duplicate entries
               if (dvsPortgroups.ContainsKey(dvpgKey))
               {
                  continue;
               }

               var dvPortGroup = new EvteTo.Vim.DistributedVirtualPortgroup(viNetClient, vimObject.Obj);
               try
               {
                  // Any failure while populating the view from the raw content is rethrown as a
                  // converted server error.
                  dvPortGroup.SetViewData(vimObject, null);
               }
               catch (Exception e)
               {
                  throw _client.ErrorService.ConvertRawServerException(
                     "Client20_VirtualNetworkService_GetDistributedPortgroup_ViError", e);
               }

               // If no entry is available, leave it as is.
               string datacenterId = null;
               if (datacenterNetworkMapping.ContainsKey(dvPortGroup.MoRef.ToString()))
               {
                  datacenterId = datacenterNetworkMapping[dvPortGroup.MoRef.ToString()];
               }

               DistributedVirtualPortgroupPortgroupType portGroupType =
                  CommonUtil.ConvertEnumNameBased<DistributedVirtualPortgroupPortgroupType>(dvPortGroup.Config.Type);

               var dvPortGroupImpl = new DistributedPortGroupImpl(
                  dvPortGroup.MoRef.ToString(), dvPortGroup.Key, MoServiceImpl.DecodeViName(dvPortGroup.Name),
                  dvPortGroup.Config.NumPorts, dvPortGroup.Config.DistributedVirtualSwitch.ToString(), datacenterId,
                  dvPortGroup.Config.Description, GetPortBindingFromDistributedPortGroupType(portGroupType),
                  _client, dvPortGroup);

               // Check again for duplicates by the port group key
               if (dvsPortgroups.ContainsKey(dvPortGroupImpl.Key))
               {
                  continue;
               }

               // Recording the key before yielding makes later entries with the same key hit the
               // duplicate checks and be skipped.
               dvsPortgroups[dvPortGroupImpl.Key] = dvPortGroupImpl;
               yield return dvPortGroupImpl;
            }
         }
      }
   }
}

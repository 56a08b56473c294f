/*
 * Reads and changes a host's network setup through the server API client held in _client: it finds
 * virtual NICs by device name or port group, reports and changes which NIC manager types a virtual
 * NIC is selected for, updates IPv6, gateway routes and DNS, and builds a NIC teaming policy view
 * for a port group. SetVmHostNetwork runs its updates in a fixed order (IPv6, console routes,
 * VMkernel routes, DNS) and then reads the host network back. Each update step does nothing unless
 * at least one of its own arguments is set. Steps that change route or DNS settings first read the
 * current server values, so any setting the caller leaves null keeps its server value. Server
 * failures are turned into client exceptions through _client.ErrorService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using Resources = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
 
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using Resources = EvteTo.VimAutomation.ViCore.Impl.Resources.Strings;
   /// <summary>
   /// Implementation of the virtual network service.
   /// </summary>
   public partial class VirtualNetworkServiceImpl : VirtualNetworkService
   {
      #region Implementation


      /// <summary>
      /// Returns the virtual nic.
      /// </summary>
      private HostVirtualNicInterop GetVirtualNic(string hostId, EvteTo.Vim.ManagedObjectReference networkSystemRef, string vnicDevice)
      {
         // Stays null when no adapter matches, so callers get null rather than an exception for an
         // unknown device.
         HostVirtualNicInterop hostVirtualNic = null;
         Dictionary<string, DistributedPortGroupImpl> portGroupsList;
         // One query returns both the host network info and the distributed port group map that
         // each NIC wrapper receives; networkSystemRef is not used for the query and only supplies
         // the id stored on the wrapper.
         var networkSystem = _client.QueryService.GetVMHostNetworkInfo(InteropHelper.ConvertToMoRef(hostId), out portGroupsList);

         // VMkernel adapters are searched first, so if the same device name appeared in both lists
         // the VMkernel adapter would be returned.
         foreach (var v in networkSystem.NetworkInfo.Vnic)
         {
            // String equality here is ordinal and case-sensitive, so "VMK0" does not match "vmk0".
            if (v.Device == vnicDevice)
            {
               hostVirtualNic = new HostVMKernelVirtualNicImpl(v, hostId, InteropHelper.ConvertToStringId(networkSystemRef), portGroupsList, _client);
               break;
            }
         }

         // Console adapters are searched only when no VMkernel adapter matched.
         if (hostVirtualNic == null)
         {
            foreach (var v in networkSystem.NetworkInfo.ConsoleVnic)
            {
               if (v.Device == vnicDevice)
               {
                  hostVirtualNic = new HostConsoleVirtualNicImpl(v, hostId, InteropHelper.ConvertToStringId(networkSystemRef), portGroupsList, _client);
                  break;
               }
            }
         }

         return hostVirtualNic;
      }


      /// <summary>
      /// Returns the virtual nic.
      /// </summary>
      private HostVirtualNicInterop GetVirtualNicByPortGroupName(
         string hostId, 
         EvteTo.Vim.ManagedObjectReference networkSystemRef, 
         string portGroupName)
      {
         HostVirtualNicInterop hostVirtualNic = null;

         // Only the networkInfo.vnic property is read, so console adapters are never searched
         // here; a port group used only by a console adapter gives null.
         var vmKernelNics = (EvteTo.Vim.HostVirtualNic[])(_client.MoService.GetMoSingleProperty(networkSystemRef, "networkInfo.vnic"));
         foreach (EvteTo.Vim.HostVirtualNic currentVirtualNic in vmKernelNics)
         {
            // The first adapter whose port group name matches exactly is taken and later matches
            // are ignored.
            if (currentVirtualNic.Portgroup == portGroupName)
            {
               // The wrapper receives null for the port group map, unlike the wrappers built in
               // GetVirtualNic.
               hostVirtualNic = new HostVMKernelVirtualNicImpl(
                  currentVirtualNic, 
                  hostId, 
                  InteropHelper.ConvertToStringId(networkSystemRef), 
                  null, 
                  _client);

               break;
            }
         }

         return hostVirtualNic;
      }


      /// <summary>
      /// Gets the flag which determines whether a virtual network adapter is enabled for VMotion or not.
      /// </summary>
      /// <param name="virtualNic">The VirtualNic.</param> 
      /// <param name="hostId">The VMHost id of the VirtualNic.</param>
      /// <returns>The bool flag.</returns>
      internal bool IsVirtualNicVMotionEnabled(EvteTo.Vim.HostVirtualNic virtualNic, string hostId)
      {
         bool enabled = false;
         // The selected NIC for vMotion is read from the host's vMotion system, found from the
         // host id.
         string vmotionSelectedNic = GetVMotionSelectedNic(GetVMotionSystemRefByHostId(hostId));

         if (!string.IsNullOrEmpty(vmotionSelectedNic))
         {
            // Matching is by suffix, so a selected value of "prefix-vmk1" counts as the adapter
            // with key "vmk1"; a null or empty selection leaves the result false.
            enabled = vmotionSelectedNic.EndsWith(virtualNic.Key);
         }

         return enabled;
      }


      /// <summary>
      /// Gets dictionary of supported VMHost virtual nics.
      /// </summary>
      /// <param name="virtualNicKey">The VirtualNicKey.</param>
      /// <param name="hostId">The VMHost id of the VirtualNic.</param>
      /// <returns>The list of supported VMHostVirtualNicTypes.</returns>
      internal Dictionary<EvteTo.Vim.HostVirtualNicManagerNicType, bool> GetVMHostVirtualNicSupportedTypes(string virtualNicKey, string hostId)
      {
         // Update view with hostnet configuration
         EvteTo.Vim.HostVirtualNicManagerInfo vnicManagerInfo = null;
         // A fresh host view is built for each call, so values are read from the server each time
         // and are not cached.
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         EvteTo.Vim.HostSystem hostView = new EvteTo.Vim.HostSystem(vimClient, InteropHelper.ConvertToMoRef(hostId));
         try
         {
            // Both properties are fetched in one call; the product line id decides below whether
            // the management type is listed.
            hostView.UpdateViewData(new string[] { "config.virtualNicManagerInfo", "config.product.productLineId" });
            // Any failure in the fetch is swallowed and leaves vnicManagerInfo null, so the method
            // returns null; SetVMHostVirtualNicType treats null as "not supported".
            vnicManagerInfo = hostView.Config.VirtualNicManagerInfo;
         }
         catch (Exception)
         {
         }
         
         // Get the host network properties
         Dictionary<EvteTo.Vim.HostVirtualNicManagerNicType, bool> vNicTypes = null;
         // A null result means the host gave no NIC manager config, which differs from a
         // dictionary whose entries are all false.
         if (vnicManagerInfo != null && vnicManagerInfo.NetConfig != null)
         {
            vNicTypes = new Dictionary<EvteTo.Vim.HostVirtualNicManagerNicType, bool>();
            // Only the exact product line id "embeddedEsx" counts as embedded.
            var isEmbeddedEsx = hostView.Config.Product.ProductLineId == "embeddedEsx";
            foreach (EvteTo.Vim.HostVirtualNicManagerNicType vNicType in Enum.GetValues(typeof(EvteTo.Vim.HostVirtualNicManagerNicType)))
            {
               // Every enum value is seeded as false, except that management is left out unless
               // the host is embedded.
               if (isEmbeddedEsx || vNicType != EvteTo.Vim.HostVirtualNicManagerNicType.management)
               {
                  vNicTypes.Add(vNicType, false);
               }
            }

            // Each config entry names one NIC type and the NIC keys currently selected for it;
            // entries with no selection change nothing.
            foreach (EvteTo.Vim.VirtualNicManagerNetConfig cfg in vnicManagerInfo.NetConfig)
            {
               if (cfg.SelectedVnic != null)
               {
                  foreach (string nicKey in cfg.SelectedVnic)
                  {
                     // The same suffix rule as IsVirtualNicVMotionEnabled applies, so a key such
                     // as "prefix-vmk1" matches virtualNicKey "vmk1".
                     if (nicKey.EndsWith(virtualNicKey))
                     {
                        // The server's type string is converted to the enum by name; the indexer
                        // setter adds a missing key, so management can still appear as true on a
                        // non-embedded host.
                        vNicTypes[CommonUtil.ConvertEnumNameBased<EvteTo.Vim.HostVirtualNicManagerNicType>(cfg.NicType)] = true;
                     }
                  }
               }
            }
         }

         return vNicTypes;
      }

      /// <summary>
      /// Sets supported VMHost virtual nic type.
      /// </summary>
      /// <param name="hostId">The host id.</param>
      /// <param name="nicDeviceId">The nic device id.</param>
      /// <param name="nicTypeList">The nic type.</param>
      private void SetVMHostVirtualNicType(string hostId, string nicDeviceId, Dictionary<EvteTo.Vim.HostVirtualNicManagerNicType, bool> nicTypeList)
      {
         // Get VMHost VirtualNicManager
         EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
         // The virtual NIC manager reference and the host name are fetched together; the name is
         // used only in error messages, with hostId as a fallback when it is null.
         EvteTo.Vim.HostSystem hostSystem = new EvteTo.Vim.HostSystem(vimClient, InteropHelper.ConvertToMoRef(hostId));
         try
         {
            hostSystem.UpdateViewData(new string[] { "configManager.virtualNicManager", "name" });
         }
         catch (Exception ex)
         {
            // A failed fetch is reported as NotSupported, with the converted server error attached
            // as the inner cause.
            throw ExceptionHelper.CreateServerWrapperException(
               "Client20_VirtualNetworkServiceImpl_SetVMHostVirtualNicType_NotSupported",
               VimException.ErrorCategory.NotSupported,
               null,
               _client.ErrorService.ConvertRawServerException(
                  "Client20_VirtualNetworkServiceImpl_SetFaultToleranceLogging",
                  ex),
               typeof(NotSupported),
               ResourceHelper.ResourceService,
                  _client.ConnectionId,
               hostSystem.Name ?? hostId);
         }

         // A host that exposes no virtual NIC manager cannot change NIC types, so this is reported
         // as NotSupported before any change is sent.
         if (hostSystem.ConfigManager == null || hostSystem.ConfigManager.VirtualNicManager == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualNetworkServiceImpl_SetVMHostVirtualNicType_NotSupported",
               VimException.ErrorCategory.NotSupported,
               null,
               null,
               typeof(NotSupported),
               ResourceHelper.ResourceService,
                  _client.ConnectionId,
               hostSystem.Name ?? hostId);
         }

         // All select and deselect calls below go through this one manager object.
         EvteTo.Vim.HostVirtualNicManager hostVNicManager = new EvteTo.Vim.HostVirtualNicManager(vimClient,
            hostSystem.ConfigManager.VirtualNicManager);

         // Update selected Virtual Nic for specified nictype
         Dictionary<EvteTo.Vim.HostVirtualNicManagerNicType, bool> supportedNicTypeList = GetVMHostVirtualNicSupportedTypes(nicDeviceId, hostId);
         // The current selection for nicDeviceId is read before any change so that deselection is
         // sent only for types that are selected now; a null result means the host gave no NIC
         // manager info and is reported as NotSupported.
         if (supportedNicTypeList == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VirtualNetworkServiceImpl_SetVMHostVirtualNicType_NotSupported",
               VimException.ErrorCategory.NotSupported,
               null,
               null,
               typeof(NotSupported),
               ResourceHelper.ResourceService,
                  _client.ConnectionId,
               hostSystem.Name ?? hostId);
         }

         // Each requested entry is handled on its own: true always sends a select, and false sends
         // a deselect only when that type is now selected; for example, {vmotion: false} while
         // vmotion is not selected sends nothing.
         foreach (var nicType in nicTypeList)
         {
            try
            {
               if (nicType.Value)
               {
                  // The enum member name is passed as the NIC type string, and the device id is
                  // passed as the NIC key.
                  hostVNicManager.SelectVnicForNicType(nicType.Key.ToString(), nicDeviceId);
               }
               else if (supportedNicTypeList.ContainsKey(nicType.Key) && supportedNicTypeList[nicType.Key])
               {
                  hostVNicManager.DeselectVnicForNicType(nicType.Key.ToString(), nicDeviceId);
               }
            }
            catch (Exception ex)
            {
               // A failure for one type is passed to the error service with that type and the host
               // name, not thrown here, so the loop goes on with the remaining types.
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  ExceptionHelper.CreateServerWrapperException(
                     "Client20_VirtualNetworkServiceImpl_SetVMHostVirtualNicType_UnableToChangeVnicType",
                     VimException.ErrorCategory.NotSupported,
                     null,
                     _client.ErrorService.ConvertRawServerException(
                        "Client20_VirtualNetworkServiceImpl_SetVMHostVirtualNicType_UnableToChangeVnicType",
                        ex),
                     typeof(NotSupported),
                     ResourceHelper.ResourceService,
                        _client.ConnectionId,
                     nicType.Key,
                     hostSystem.Name ?? hostId));

            }
         }
      }


      #endregion


      #region VirtualNetworkService public

      public VMHostNetworkInfoInterop GetVmHostNetwork(VMHostInterop host)
      {
         // Only the host id is used; the rest of the host object is ignored.
         return GetVmHostNetwork(host.Id);
      }


      public VMHostNetworkInfoInterop SetVmHostNetwork(VMHostNetworkInfoInterop network,
         string consoleGatewayDevice,
         string consoleGateway,
         string vmKernelGateway,
         string vmKernelGatewayDevice,
         string domainName,
         string hostName,
         bool? dnsFromDhcp,
         string dnsDhcpAdapter,
         string[] dnsAddress,
         string[] searchDomain,
         bool? ipv6Enabled,
         string consoleV6Gateway,
         string consoleV6GatewayDevice,
         string vmKernelV6Gateway,
         string vmKernelV6GatewayDevice)
      {
         // The cast requires the concrete VMHostNetworkInfoImpl; any other implementation of the
         // interop interface throws InvalidCastException.
         var networkSystemRef = InteropHelper.ConvertToMoRef(((VMHostNetworkInfoImpl)network).NetworkSystemId);

         // Steps run in this order, and a failure in one throws and stops the later steps, so the
         // earlier changes stay applied on the host.
         UpdateHostNetworkConfig(networkSystemRef, ipv6Enabled);
         UpdateConsoleIpRouteConfig(network.VMHostId, networkSystemRef, consoleGateway, consoleGatewayDevice, consoleV6Gateway, consoleV6GatewayDevice);
         UpdateIpRouteConfig(network.VMHostId, networkSystemRef, vmKernelGateway, vmKernelGatewayDevice, vmKernelV6Gateway, vmKernelV6GatewayDevice);
         UpdateDnsConfig(networkSystemRef, dnsFromDhcp, dnsDhcpAdapter, hostName, domainName, dnsAddress, searchDomain);

         // The network is read again from the server, so the result shows the applied state and
         // not the values passed in.
         return GetVmHostNetwork(network.VMHostId);
      }



      #endregion


      #region VirtualNetworkService implementation

      private VMHostNetworkInfoInterop GetVmHostNetwork(string hostId)
      {
         // Get the host network system
         Dictionary<string, DistributedPortGroupImpl> dpgList;
         // A null network system gives a null result instead of an info object.
         var networkSystem = _client.QueryService.GetVMHostNetworkInfo(InteropHelper.ConvertToMoRef(hostId), out dpgList);
         VMHostNetworkInfoInterop info = null;
         if (networkSystem != null)
         {
            info = CreateVmHostNetworkInfo(hostId, InteropHelper.ConvertToStringId(networkSystem.MoRef), networkSystem.NetworkInfo, dpgList);
         }
         return info;
      }


      private void UpdateIpRouteConfig(string vmHostId, EvteTo.Vim.ManagedObjectReference networkSystemRef, string vmKernelGateway, string vmKernelGatewayDevice, string vmKernelV6Gateway, string vmKernelV6GatewayDevice)
      {
         // A gateway or a gateway device argument starts this update.
         if ((vmKernelGateway != null) || (vmKernelGatewayDevice != null) || (vmKernelV6Gateway != null) || (vmKernelV6GatewayDevice != null))
         {
            // Nothing is read or sent when all four route arguments are null.
            EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
            EvteTo.Vim.HostSystem hostView = new EvteTo.Vim.HostSystem(vimClient, InteropHelper.ConvertToMoRef(vmHostId));
            try
            {
               // The current network config is read so that route fields left null by the caller
               // keep their server values.
               hostView.UpdateViewData(new string[] { "config.network" });
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_UpdateConsoleIpRouteConfig_UpdateViewData_VIError", ex);
            }

            // A host with no VMkernel route config starts from an empty config object.
            EvteTo.Vim.HostIpRouteConfig ipRouteConfig = hostView.Config.Network.IpRouteConfig ?? new EvteTo.Vim.HostIpRouteConfig();
            // The API version 4.0 check runs only when an IPv6 argument is given, so IPv4-only
            // changes skip it.
            if (vmKernelV6Gateway != null || vmKernelV6GatewayDevice != null)
            {
               // V6Enabled only if DefaultGatewayV6 or GatewayDeviceV6 are supplied
               _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);
            }

            // Set the gateway
            ipRouteConfig.DefaultGateway = vmKernelGateway ?? ipRouteConfig.DefaultGateway;
            // Null keeps the current value and any other string replaces it, so an empty string is
            // sent as given; this path does not turn an empty IPv6 device into null.
            ipRouteConfig.GatewayDevice = vmKernelGatewayDevice ?? ipRouteConfig.GatewayDevice;
            ipRouteConfig.IpV6DefaultGateway = vmKernelV6Gateway ?? ipRouteConfig.IpV6DefaultGateway;
            ipRouteConfig.IpV6GatewayDevice = vmKernelV6GatewayDevice ?? ipRouteConfig.IpV6GatewayDevice;

            // Update configuration
            try
            {
               EvteTo.Vim.HostNetworkSystem networkSystem = new EvteTo.Vim.HostNetworkSystem(vimClient, networkSystemRef);
               // The whole merged route config is sent in one call.
               networkSystem.UpdateIpRouteConfig(ipRouteConfig);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_UpdateIpRouteConfig_ViError", ex);
            }
         }
      }

      private void UpdateConsoleIpRouteConfig(string vmHostId, EvteTo.Vim.ManagedObjectReference networkSystemRef, string consoleGateway, string consoleGatewayDevice, string consoleV6Gateway, string consoleV6GatewayDevice)
      {
         // If any parameter is non-null we will update ipRouteConfig
         if (consoleGateway != null || consoleGatewayDevice != null || consoleV6Gateway != null || consoleV6GatewayDevice != null)
         {
            EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
            // This method follows the same read, merge and send steps as UpdateIpRouteConfig, but
            // it works on the console route config and has the empty string rule below.
            EvteTo.Vim.HostSystem hostView = new EvteTo.Vim.HostSystem(vimClient, InteropHelper.ConvertToMoRef(vmHostId));
            try
            {
               hostView.UpdateViewData(new string[] { "config.network" });
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_UpdateConsoleIpRouteConfig_UpdateViewData_VIError", ex);
            }

            // A host with no console route config starts from an empty config object.
            EvteTo.Vim.HostIpRouteConfig ipRouteConfig = hostView.Config.Network.ConsoleIpRouteConfig ?? new EvteTo.Vim.HostIpRouteConfig();
            // The API version 4.0 check runs only when a console IPv6 argument is supplied.
            if (consoleV6Gateway != null || consoleV6GatewayDevice != null)
            {
               // V6Enabled only if DefaultGatewayV6 or GatewayDeviceV6 are supplied
               _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);
            }

            // Set the gateway
            ipRouteConfig.DefaultGateway = consoleGateway ?? ipRouteConfig.DefaultGateway;
            // Each field keeps its server value when its argument is null; for example, a null
            // consoleGateway with consoleGatewayDevice "vswif1" changes only the device.
            ipRouteConfig.GatewayDevice = consoleGatewayDevice ?? ipRouteConfig.GatewayDevice;
            ipRouteConfig.IpV6DefaultGateway = consoleV6Gateway ?? ipRouteConfig.IpV6DefaultGateway;
            ipRouteConfig.IpV6GatewayDevice = consoleV6GatewayDevice ?? ipRouteConfig.IpV6GatewayDevice;

            // If user sets IpV6GatewayDevice to empty string we should set it to null, so it is not be serialized
            if ("" == ipRouteConfig.IpV6GatewayDevice)
            {
               // An empty IPv6 device, whether from the caller or from the server, is set to null
               // before sending; other empty fields are sent as they are.
               ipRouteConfig.IpV6GatewayDevice = null;
            }

            // Update configuration
            try
            {
               EvteTo.Vim.HostNetworkSystem networkSystem = new EvteTo.Vim.HostNetworkSystem(vimClient, networkSystemRef);
               // The merged console route config is sent as a whole; the route update and the
               // earlier read use the same error id.
               networkSystem.UpdateConsoleIpRouteConfig(ipRouteConfig);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_UpdateConsoleIpRouteConfig_UpdateViewData_VIError", ex);
            }
         }
      }

      private void UpdateDnsConfig(EvteTo.Vim.ManagedObjectReference networkSystemRef, bool? dnsFromDhcp, string dnsDhcpAdapter, string hostName, string domainName, string[] dnsAddress, string[] searchDomain)
      {
         // Nothing is read or sent unless at least one DNS argument is supplied.
         if (dnsFromDhcp.HasValue || dnsDhcpAdapter != null || hostName != null || domainName != null || dnsAddress != null || searchDomain != null)
         {
            // Only the dnsConfig property of the network system is fetched.
            var renderedProperties = _client.MoService.GetMoPropertyList(networkSystemRef, "HostNetworkSystem", new string[] { "dnsConfig" });
            // The value is taken from the first returned object and its first property; a missing
            // or non-DNS value gives a fresh empty config below.
            EvteTo.Vim.HostDnsConfig dnsConfig = renderedProperties[0].PropSet[0].Val as EvteTo.Vim.HostDnsConfig;
            if (dnsConfig == null)
            {
               dnsConfig = new EvteTo.Vim.HostDnsConfig();
            }

            if (dnsFromDhcp.HasValue)
            {
               // Each field below is replaced only when its argument is supplied, so unspecified
               // settings keep their current values.
               dnsConfig.Dhcp = dnsFromDhcp.Value;
            }

            if (dnsDhcpAdapter != null)
            {
               dnsConfig.VirtualNicDevice = dnsDhcpAdapter;
            }

            if (hostName != null)
            {
               dnsConfig.HostName = hostName;
            }

            if (domainName != null)
            {
               dnsConfig.DomainName = domainName;
            }

            if (dnsAddress != null)
            {
               // Arrays replace the whole list and are not merged; an empty array is sent as
               // given.
               dnsConfig.Address = dnsAddress;
            }

            if (searchDomain != null)
            {
               dnsConfig.SearchDomain = searchDomain;
            }

            try
            {
               EvteTo.Vim.HostNetworkSystem networkSystem = new EvteTo.Vim.HostNetworkSystem(_client.ConnectivityService.ViNetClient, networkSystemRef);
               // The merged DNS config is sent in one call.
               networkSystem.UpdateDnsConfig(dnsConfig);
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_UpdateDnsConfig_ViError", ex);
            }
         }
      }

      private void UpdateHostNetworkConfig(EvteTo.Vim.ManagedObjectReference networkSystemRef, bool? ipv6Enabled)
      {
         // Process only if we are going to update IPv6 Enabled setting
         if (ipv6Enabled.HasValue)
         {
            // Changing IPv6 needs API version 4.0 or later; older servers fail here on the client,
            // before any request is sent.
            if (!_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VirtualNetworkServiceImpl_UpdateHostNetworkConfig_ApiVersionNotSupported",
                  VimException.ErrorCategory.NotSupported,
                  null,
                  null,
                  typeof(VimException.VimException),
                  ResourceHelper.ResourceService,
                     _client.ConnectionId);
            }

            EvteTo.Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;
            EvteTo.Vim.HostNetworkSystem networkSystem = new EvteTo.Vim.HostNetworkSystem(vimClient, networkSystemRef);

            // Only the IPv6 flag is filled in, and it is sent with the "modify" operation.
            EvteTo.Vim.HostNetworkConfig hostNetworkConfig = new EvteTo.Vim.HostNetworkConfig();
            hostNetworkConfig.IpV6Enabled = new bool?(ipv6Enabled.Value);

            try
            {
               // After a successful update, a warning that a restart is needed is passed to the
               // error service, with "Enabling" or "Disabling" filled into the message.
               networkSystem.UpdateNetworkConfig(hostNetworkConfig, "modify");

               // IV6Enable setting requires host reboot. 
               Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  new VimException.VimException(
                     null,
                     VimException.ErrorCategory.None,
                     string.Format(
                        Resources.Client20_VirtualNetworkServiceImpl_UpdateNetworkConfig_IPv6_WarnThatRestartIsNeeded,
                        ipv6Enabled.Value ? "Enabling" : "Disabling"),
                     VimException.VimExceptionSeverity.Warning,
                     null,
                     null,
                     null,
                     _client.ConnectionId));
            }
            catch (Exception ex)
            {
               // A failed update, and any exception raised while reporting the warning, is
               // converted by the error service and thrown.
               throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_UpdateHostNetworkConfig_VIError", ex);
            }
         }
      }
      #endregion

      #region NicTeaming
      /// <summary>
      /// Builds the teaming view from two sources: the port group's computed policy gives the
      /// effective values, and its spec policy gives the override flags.
      /// </summary>
      public NicTeamingVirtualPortGroupPolicyInterop GetNicTeamingPolicy(VirtualPortGroupInterop virtualPortGroup)
      {
         NicTeamingVirtualPortGroupPolicyInterop result;
         try
         {
            // check whether virtual port group exist and it is standard or distributed port group en get its policy from the config tree
            VirtualSwitchInterop virtualSwitch = GetVirtualSwitch(GetNetworkSystemRefByHostId(virtualPortGroup.VMHostId), virtualPortGroup.VirtualSwitchName);
            // Any exception thrown in this block, including this missing switch error, is
            // converted by the catch at the end of the method.
            if (virtualSwitch == null)
            {
               throw new InvalidArgument(
                     "Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_SwitchNotFound",
                     VimException.ErrorCategory.InvalidArgument,
                     Resources.Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_SwitchNotFound,
                     VimException.VimExceptionSeverity.Error,
                     null,
                     null,
                     null,
                     _client.ConnectionId,
                     null,
                     null,
                     null,
                     null,
                     null);
            }

            // A port group matches only when both its switch key and its own key match, so a port
            // group with the same key on another switch is not taken.
            EvteTo.Vim.HostPortGroup hostPortGroup = Array.Find(GetHostPortGroupList(virtualPortGroup.VMHostId),
                                                                    delegate(EvteTo.Vim.HostPortGroup item)
                                                                    {
                                                                       return item.Vswitch == virtualSwitch.Key &&
                                                                              item.Key == virtualPortGroup.Key;
                                                                    }
                                                               );
            if (hostPortGroup == null)
            {
               throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_PortGroupFound", "PortGroup");
            }

            // The computed policy holds the effective values after inheritance, so these values
            // are read from it and not from the spec.
            EvteTo.Vim.HostNicTeamingPolicy policy = hostPortGroup.ComputedPolicy.NicTeaming;
            LoadBalancingPolicy loadBalancingPolicy;
            NetworkFailoverDetectionPolicy networkFailoverDetectionPolicy;
            string[] unusedNic;
            // The load balancing, failover detection and unused NIC values are derived from the
            // switch and this policy.
            ExtractPolicySettings(virtualSwitch, policy, out loadBalancingPolicy, out networkFailoverDetectionPolicy,
                                  out unusedNic);

            // store override settings
            bool overrideDefaultSetting = true;
            bool overrideLoadBalancing = true;
            bool overrideNotifySwitches = true;
            bool overrideRollingOrder = true;
            bool overrideNicOrder = true;
            bool overrideFailureCriteria = true;

            EvteTo.Vim.HostNicTeamingPolicy hostNicTeaming = hostPortGroup.Spec.Policy.NicTeaming;
            // When the spec has a teaming policy, each flag is true when the spec field it reads
            // is null.
            if (hostNicTeaming != null)
            {
               overrideDefaultSetting = hostNicTeaming.Policy == null;
               overrideLoadBalancing = hostNicTeaming.FailureCriteria == null;
               overrideNotifySwitches = hostNicTeaming.NotifySwitches == null;
               overrideRollingOrder = hostNicTeaming.RollingOrder == null;
               overrideNicOrder = hostNicTeaming.NicOrder == null;
               overrideFailureCriteria = hostNicTeaming.FailureCriteria == null;
            }
                                    
            // RollingOrder is passed inverted, so a computed RollingOrder of true becomes false;
            // NotifySwitches and CheckBeacon compare with true, so null becomes false.
            result = new NicTeamingVirtualPortGroupPolicyImpl(_client, 
                                                               virtualPortGroup,
                                                               virtualPortGroup.Key, virtualPortGroup.Uid,
                                                               overrideDefaultSetting, overrideLoadBalancing, overrideNotifySwitches,
                                                               overrideRollingOrder, overrideNicOrder, overrideFailureCriteria,
                                                               loadBalancingPolicy, 
                                                               networkFailoverDetectionPolicy,

                                                               policy.NotifySwitches == true, !policy.RollingOrder.Value,
                                                               policy.NicOrder.ActiveNic, policy.NicOrder.StandbyNic, unusedNic,
                                                               policy.FailureCriteria.CheckBeacon == true,
                                                               virtualPortGroup.VMHostId, 
                                                               policy
                                                               );
         }
         catch (Exception ex)
         {
            // Every failure in the block, whether from the client or the server, is thrown again
            // after conversion under one error id.
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_Error", VimException.ErrorCategory.None, ex);
         }

         // The result is assigned only on the success path, because every failure throws.
         return result;
      }
      #endregion

   }
}

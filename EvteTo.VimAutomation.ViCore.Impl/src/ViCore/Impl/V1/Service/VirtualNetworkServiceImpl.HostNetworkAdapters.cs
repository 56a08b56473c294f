/*
 * Creates, updates and removes a host's virtual network adapters (service console and VMkernel)
 * and sets the link speed of physical adapters, all through the host's network system managed
 * object on the current `_client` connection. Creating and updating follow the same path. First
 * come client-side checks on API version and embedded-host support. Then
 * `CreateHostVirtualNicSpec` builds a `HostVirtualNicSpec`, merging the given values with the
 * adapter's current spec from `GetHostVirtualNicSpec`. The spec goes to the network system,
 * optional vMotion and NIC-type settings are applied, and the adapter is read back from the
 * server. The distributed switch helpers check that a switch is offered to a host and get the
 * switch manager.
 */
using System;
using System.Collections.Generic;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public partial class VirtualNetworkServiceImpl : VirtualNetworkService
    {
        #region DistributedSwitch utilities

        /// <summary>
        /// Finds the entry in `configTarget.DistributedVirtualSwitch` whose `SwitchUuid` equals
        /// `dvSwitch.Key` and returns it. If several match, the first one is returned. If the
        /// target lists no switches, or none match, it throws an invalid-argument error naming the
        /// switch and the host.
        /// </summary>
        private DistributedVirtualSwitchInfo TryValidateDistributedSwitchAgainstDvsConfigTarget(
           EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.DistributedSwitchInterop dvSwitch,
           VMHostInterop host,
           DVSManagerDvsConfigTarget configTarget)
        {
            // Stays null when the config target carries no switch list, so that case reaches the
            // same error as a list with no match.
            DistributedVirtualSwitchInfo availableSwitchient = null;
            if (configTarget.DistributedVirtualSwitch != null)
            {
                var filteredSwitchienton = new List<DistributedVirtualSwitchInfo>(
                   EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(
                      configTarget.DistributedVirtualSwitch,
                      "SwitchUuid",
                      new string[] { dvSwitch.Key }));

                if (filteredSwitchienton.Count > 0)
                {
                    availableSwitchient = filteredSwitchienton[0];
                }
            }

            if (availableSwitchient is null)
            {
                throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                   "Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_dvSwitchNotAvailable",
                   "SwitchName",
                   dvSwitch.Name,
                   host.Name);
            }

            return availableSwitchient;
        }

        /// <summary>
        /// Reads the distributed switch manager reference from the service content of the current
        /// connection and wraps it in a new `DistributedVirtualSwitchManager` view on each call. It
        /// throws an invalid-argument error when the server's service content has no such manager.
        /// </summary>
        private DistributedVirtualSwitchManager TryGetDVSwitchManager()
        {
            EvteTo.Vim.VimClient client = _client.ConnectivityService.ViNetClient;

            if (client.ServiceContent.DvSwitchManager is null)
            {
                throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                   "Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_DvSwitchManagerNotFound",
                   "DvSwitchManager");
            }

            var dvsManager = new DistributedVirtualSwitchManager(client, client.ServiceContent.DvSwitchManager);
            return dvsManager;
        }

        #endregion

        #region HostVirtualNic

        /// <summary>
        /// Adds a service console NIC when `isConsoleNic` is true, otherwise a VMkernel NIC. The
        /// NIC goes on a standard switch port group, which is created if missing, or on a
        /// distributed switch port. Every argument check runs before the host is changed, and any
        /// server failure after a port group was created removes that port group again. The new
        /// adapter is read back by the device key the server returns.
        /// </summary>
        public HostVirtualNicInterop NewVMHostNetworkAdapter(VMHostInterop host, string portGroupName, string portKey,
                                                    VirtualSwitchBaseInterop virtualSwitch, string ipAddress, string subnetMask,
                                                    string macAddress, int? mtu, bool isConsoleNic, bool? useForVMotion,
                                                    bool? faultToleranceLoggingEnabled, bool? ipv6ThroughDhcp,
                                                    bool? automaticIPv6, string[] ipv6, bool? managementTrafficEnabled)
        {
            // MTU can only be set when the connection supports API 4.0. The check throws before
            // anything is sent to the host.
            if (mtu != null && !_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                   "Client20_VirtualNetworkServiceImpl_NewVMHostNetworkAdapter_MtuNotSupportedBefore40",
                   EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                   null,
                   null,
                   typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported),
                   ResourceHelper.ResourceService,
                   _client.ConnectionId);
            }

            if (managementTrafficEnabled != null)
            {
                //Starting from version 4.0 changing the Manag. traffic is supported only if 
                //the host is an embedded ESX.
                if (!_client.ConnectivityService.IsApiVersionSupported(4, 0)
                    || !_client.SystemManagementService.IsHostEmbeddedEsx(host.Id))
                {
                    throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                       "Client20_VirtualNetworkServiceImpl_NewVMHostNetworkAdapter_ManagementTrafficNotSupported",
                       EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                       null,
                       null,
                       typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported),
                       ResourceHelper.ResourceService,
                       _client.ConnectionId);
                }
            }

            //find the network system of the host
            ManagedObjectReference hostNetworkSystemRef = GetNetworkSystemRefByHostId(host.Id);
            //create a HostVirtualNicspec
            var spec = CreateHostVirtualNicSpec(ipAddress, subnetMask, string.IsNullOrEmpty(ipAddress), macAddress, mtu,
                                      ipv6ThroughDhcp, automaticIPv6, ipv6, null, null, host.Id, hostNetworkSystemRef);

            // Before API 4.0 a VMkernel NIC needs a static address. From 4.0 an empty `ipAddress`
            // means DHCP, because the spec above was built with `useDhcp` set to
            // `string.IsNullOrEmpty(ipAddress)`. This check runs after the spec is built, so
            // subnet mask and IPv6 errors from `CreateHostVirtualNicSpec` are raised first.
            if (!isConsoleNic && string.IsNullOrEmpty(ipAddress) && !_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                   "Client20_VMHostServiceImpl_NewVMHostNetworkAdapter_IpNotSpecified",
                   "ipAddress");
            }

            // Set only when this call creates the standard port group itself, so the catch block
            // below removes nothing the caller already had.
            bool isNewPortGroup = false;
            // For a distributed switch, the port connection is resolved from the port group name
            // or port key and placed in the spec. The NIC is then added with an empty port group
            // name.
            if (virtualSwitch is DistributedSwitchInterop)
            {
                var portConnection = TryGetDVPortConnection(
                                          (DistributedSwitchInterop)virtualSwitch,
                                          host,
                                          portGroupName, portKey);
                spec.DistributedVirtualPort = portConnection;

                // The distributed switch port group name must not be passed to vNetwork client with the new HostVirtualNicSpec.
                portGroupName = "";
            }
            else
            {
                if (String.IsNullOrEmpty(portGroupName))
                {
                    throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument(
                       "Client20_VirtualNetworkServiceImpl_NewVMHostNetworkAdapter_PortGroupNotSpecified",
                       "portGroupName");
                }

                // An existing port group with this name on the standard switch is reused. Only
                // when none is found is one created, so that `AddVirtualNic` has a target.
                var vPortGroups = EvteTo.VimAutomation.Sdk.Util10.CommonUtil.CollectStreamToArray(
                                           GetVirtualPortGroup((VirtualSwitchInterop)virtualSwitch, portGroupName));
                if (vPortGroups.Length == 0)
                {
                    CreatePortGroup((VirtualSwitchInterop)virtualSwitch, portGroupName, null);
                    // Mark that we have created new port group in order to remove it in case some exception
                    // is thrown further in the processing cycle, so the current state of the host can be preserved.
                    isNewPortGroup = true;
                }
            }

            HostNetworkSystem hostNetworkSystem = new HostNetworkSystem(_client.ConnectivityService.ViNetClient, hostNetworkSystemRef);
            string key;
            // The try block covers the add itself and the follow-up settings. Any exception that
            // escapes it leads to rollback of the new port group and is converted into a client
            // error.
            try
            {
                // Depending on the flag, it is added to the service console or to the normal VMkernel networking type.
                if (isConsoleNic)
                {
                    key = hostNetworkSystem.AddServiceConsoleVirtualNic(portGroupName, spec);
                }
                else
                {
                    key = hostNetworkSystem.AddVirtualNic(portGroupName, spec);
                    // vMotion is only switched on here. A false or null value leaves the new NIC
                    // as the server created it.
                    if (useForVMotion != null && (bool)useForVMotion)
                    {
                        SelectVMotionNic(host.Id, key, (bool)useForVMotion);
                    }

                    // Starting from version 4.0 this parameter applies only for the VMkernel network type.
                    Dictionary<HostVirtualNicManagerNicType, bool> nicTypeDictionary =
                       new Dictionary<HostVirtualNicManagerNicType, bool>();
                    // Fault tolerance logging and management traffic are gathered so that
                    // `SetVMHostVirtualNicType` is called at most once, with only the types the
                    // caller supplied.
                    if (faultToleranceLoggingEnabled != null)
                    {
                        nicTypeDictionary.Add(
                           HostVirtualNicManagerNicType.faultToleranceLogging,
                           (bool)faultToleranceLoggingEnabled);
                    }
                    if (managementTrafficEnabled != null)
                    {
                        nicTypeDictionary.Add(
                           HostVirtualNicManagerNicType.management,
                           (bool)managementTrafficEnabled);
                    }

                    // If the nicTypeDictionary is not empty - SetVMHostVirtualNicType API is called for both FT and Management traffic settings.
                    if (nicTypeDictionary.Count > 0)
                    {
                        // A `VimException` from setting NIC types goes to the error service and is
                        // not rethrown, so the NIC stays created and is still returned. Other
                        // exception types reach the outer catch.
                        try
                        {
                            SetVMHostVirtualNicType(
                               host.Id,
                               key,
                               nicTypeDictionary);
                        }
                        catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
                        {
                            // Ignore errors if the attempt is for older host.
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                        }
                    }
                }
            }
            catch (Exception rawServerException)
            {
                // Rollback removes only the port group created above. `portGroupName` still holds
                // its name here, because it is blanked only in the distributed switch branch,
                // where no port group is created.
                if (isNewPortGroup) 
                {
                    RemovePortGroup(hostNetworkSystemRef, portGroupName);
                }
                
                throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_NewVMHostNetworkAdapter_ViError", rawServerException);
            }

            // Reading the NIC back by key makes the result show the state on the server, including
            // any settings applied above.
            return GetVirtualNic(host.Id, hostNetworkSystemRef, key);
        }

        /// <summary>
        /// The network system is found through the id stored on the `HostVirtualNicImpl`, so the
        /// argument must be that type. A `HostConsoleVirtualNicImpl` is removed as a service
        /// console NIC and any other type as a VMkernel NIC, both by device name.
        /// </summary>
        public void RemoveVmHostNetworkAdapter(HostVirtualNicInterop hostVirtualNic)
        {
            HostNetworkSystem hostNetworkSystem = new HostNetworkSystem(
                _client.ConnectivityService.ViNetClient, InteropHelper.ConvertToMoRef(((HostVirtualNicImpl)hostVirtualNic).HostNetworkSystemId));
            if (hostVirtualNic is HostConsoleVirtualNicImpl)
            {
                hostNetworkSystem.RemoveServiceConsoleVirtualNic(hostVirtualNic.DeviceName);
            }
            else
            {
                hostNetworkSystem.RemoveVirtualNic(hostVirtualNic.DeviceName);
            }
        }

        #endregion

        #region Set PhysicalNic HostVirtualNic

        /// <see cref="VirtualNetworkService.SetVMHostNetworkAdapter"/>
        public PhysicalNicInterop SetVMHostNetworkAdapter(
           PhysicalNicInterop nic,
           bool? isDuplex,
           int? bitRatePerSecMb)
        {
            // The argument must be a `HostNicImpl`, because the network system reference is taken
            // from it.
            ManagedObjectReference networkSysMoRef = ((HostNicImpl)nic).HostNetworkSystemMoRef;

            PhysicalNicLinkInfo linkInfo;
            // Link settings are sent only when both duplex and speed are given. If only one of the
            // two is given, null is sent, the same as giving neither.
            if (isDuplex != null && bitRatePerSecMb != null)
            {
                linkInfo = new PhysicalNicLinkInfo();
                linkInfo.Duplex = isDuplex.Value;
                linkInfo.SpeedMb = bitRatePerSecMb.Value;
            }
            else
            {
                linkInfo = null;
            }

            EvteTo.Vim.HostNetworkSystem hostNetworkSys = new EvteTo.Vim.HostNetworkSystem(_client.ConnectivityService.ViNetClient, networkSysMoRef);
            hostNetworkSys.UpdatePhysicalNicLinkSpeed(nic.DeviceName, linkInfo);

            // Returns null if no physical NIC with this device name is found after the update.
            return GetPhysicalNic(nic.VMHostId, networkSysMoRef, nic.DeviceName);
        }

        /// <see cref="VirtualNetworkService.SetVMHostNetworkAdapter"/>
        public HostVirtualNicInterop SetVMHostNetworkAdapter(HostVirtualNicInterop nic,
                                                string ipAddress,
                                                string subnetMask,
                                                string macAddress,
                                                int? mtu,
                                                bool useDhcp,
                                                bool? useForVMotion,
                                                bool? faultToleranceLoggingEnabled,
                                                bool? ipv6ThroughDhcp,
                                                bool? automaticIPv6,
                                                string[] ipv6,
                                                bool? ipv6Enabled,
                                                bool? managementTrafficEnabled)
        {
            // MTU can only be set when the connection supports API 4.0. The check throws before
            // anything is sent to the host.
            if (mtu != null && !_client.ConnectivityService.IsApiVersionSupported(4, 0))
            {
                throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                   "Client20_VirtualNetworkServiceImpl_SetVMHostNetworkAdapter_MtuNotSupportedBefore40",
                   EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                   null,
                   null,
                   typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported),
                   ResourceHelper.ResourceService,
                   _client.ConnectionId);
            }

            if (managementTrafficEnabled != null)
            {
                //Starting from version 4.0 changing the Manag. traffic is supported only if 
                // the host is an embedded ESX.
                if (!_client.ConnectivityService.IsApiVersionSupported(4, 0)
                    || !_client.SystemManagementService.IsHostEmbeddedEsx(nic.VMHostId))
                {
                    throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                       "Client20_VirtualNetworkServiceImpl_SetVMHostNetworkAdapter_ManagementTrafficNotSupported",
                       EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                       null,
                       null,
                       typeof(EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported),
                       ResourceHelper.ResourceService,
                       _client.ConnectionId);
                }
            }

            ManagedObjectReference networkSysMoRef = ((HostNicImpl)nic).HostNetworkSystemMoRef;
            HostNetworkSystem hostNetworkSys = new HostNetworkSystem(_client.ConnectivityService.ViNetClient, networkSysMoRef);

            // The NIC's current spec is passed as `oldSpec`, so values the caller leaves out
            // (mask, static address, MAC, MTU, manual IPv6 addresses) are carried forward rather
            // than cleared.
            HostVirtualNicSpec spec =
               CreateHostVirtualNicSpec(ipAddress, subnetMask, useDhcp, macAddress, mtu, ipv6ThroughDhcp, automaticIPv6,
                                        ipv6, ipv6Enabled, GetHostVirtualNicSpec(nic, hostNetworkSys), nic.VMHostId,
                                        networkSysMoRef);

            // vMotion, fault tolerance logging and management traffic are applied only to VMkernel
            // NICs. For console NICs these arguments are skipped without an error.
            if (nic is HostVMKernelVirtualNicImpl)
            {
                // Unlike the create path, false is passed through as well, so vMotion can be
                // turned off here.
                if (useForVMotion != null)
                {
                    try
                    {
                        SelectVMotionNic(nic.VMHostId, nic.DeviceName, (bool)useForVMotion);
                    }
                    catch (Exception rawServerException)
                    {
                        throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_SetVMHostNetworkAdapter_ViError",rawServerException);
                    }
                }

                Dictionary<HostVirtualNicManagerNicType, bool> nicTypeDictionary = new Dictionary<HostVirtualNicManagerNicType, bool>();
                if (faultToleranceLoggingEnabled != null)
                {
                    nicTypeDictionary.Add(
                       HostVirtualNicManagerNicType.faultToleranceLogging,
                       (bool)faultToleranceLoggingEnabled);
                }
                if (managementTrafficEnabled != null)
                {
                    nicTypeDictionary.Add(
                       HostVirtualNicManagerNicType.management,
                       (bool)managementTrafficEnabled);
                }

                // Call only once if needed.
                if (nicTypeDictionary.Count > 0)
                {
                    // A `VimException` from setting NIC types is only reported when
                    // `useForVMotion` was also given; otherwise it is rethrown to the caller.
                    try
                    {
                        SetVMHostVirtualNicType(
                           nic.VMHostId,
                           nic.DeviceName,
                           nicTypeDictionary);
                    }
                    catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException e)
                    {
                        // Ignore errors if the attempt is for older host.
                        if (useForVMotion != null)
                        {
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }

            // The spec is sent only when an IPv4, DHCP, IPv6 or MTU setting was requested. A call
            // that only changes `macAddress`, vMotion or NIC types skips the update. For example,
            // `useForVMotion` = true with nothing else set makes no update call. `ipv6` counts
            // only when the built spec ended up with address operations.
            if (!string.IsNullOrEmpty(ipAddress) || useDhcp || ipv6Enabled != null || ipv6ThroughDhcp != null 
               || automaticIPv6 != null || mtu != null || (ipv6 != null && spec.Ip.IpV6Config.IpV6Address != null))
            {
                try
                {
                    // A NIC that is neither a console nor a VMkernel implementation gets no update
                    // call.
                    if (nic is HostConsoleVirtualNicImpl)
                    {
                        hostNetworkSys.UpdateServiceConsoleVirtualNic(nic.DeviceName, spec);
                    }
                    else if (nic is HostVMKernelVirtualNicImpl)
                    {
                        hostNetworkSys.UpdateVirtualNic(nic.DeviceName, spec);
                    }
                }
                catch (Vim.VimException vimException)
                {
                    // A failed spec update is converted to a client error. It is only reported
                    // when vMotion or fault tolerance logging was also requested, and thrown
                    // otherwise.
                    EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ViError error = 
                       _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_SetVMHostNetworkAdapter_ViError", vimException);

                    if (useForVMotion != null || faultToleranceLoggingEnabled != null)
                    {
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(error);
                    }
                    else
                    {
                       throw error;
                    }
                }
            }

            // VMkernel NICs are read back by their port group name and all other NICs by device
            // name.
            return nic is HostVMKernelVirtualNicImpl 
               ? GetVirtualNicByPortGroupName(nic.VMHostId, networkSysMoRef, ((EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic.HostVirtualNic)nic).PortGroupName)
               : GetVirtualNic(nic.VMHostId, networkSysMoRef, nic.DeviceName);
        }

        #endregion

        #region HostVirtualNicSpec

        /// <summary>
        /// Refreshes the console and VMkernel NIC lists of the network system view, then returns
        /// the spec of the NIC whose device name matches exactly. It returns null when network info
        /// is absent, the NIC type is neither console nor VMkernel, or no device matches.
        /// </summary>
        private static HostVirtualNicSpec GetHostVirtualNicSpec(HostVirtualNicInterop nic, HostNetworkSystem networkSystem)
        {
            HostVirtualNicSpec spec = null;
            try
            {
                // A failed refresh is ignored. The lookup below then uses whatever `NetworkInfo`
                // the view already holds.
                networkSystem.UpdateViewData("networkInfo.consoleVnic", "networkInfo.vnic");
            }
            catch (Exception)
            {
            }
            
            if (networkSystem.NetworkInfo != null) {
                HostVirtualNic[] virtualNics = null;
                if (nic is HostConsoleVirtualNicImpl)
                {
                   virtualNics = networkSystem.NetworkInfo.ConsoleVnic;
                }
                else if (nic is HostVMKernelVirtualNicImpl)
                {
                    virtualNics = networkSystem.NetworkInfo.Vnic;
                }

                if (virtualNics != null)
                {
                    HostVirtualNic virtualNic = Array.Find(virtualNics, obj => obj.Device == nic.DeviceName);
                    if (virtualNic != null)
                    {
                        spec = virtualNic.Spec;
                    }
                }
            }

            return spec;
        }

      /// <summary>
      /// Derives the IPv6 flags and addresses of an existing NIC from its spec. All outputs are
      /// null when the spec has no IPv6 config. Otherwise `ipv6` is an array, empty when there are
      /// no addresses. Example: DHCPv6 false, autoconfiguration true and no addresses give
      /// `ipv6Enabled` = true and an empty `ipv6`.
      /// </summary>
      public static void InitIPv6Settings(HostVirtualNic virtualNic, out bool? ipv6Enabled, out bool? ipv6ThroughDhcp, 
         out bool? automaticIPv6, out IPv6Address[] ipv6)
      {
         ipv6ThroughDhcp = null;
         automaticIPv6 = null;
         ipv6 = null;
         bool hasIPv6Addresses = false;

         if (virtualNic.Spec.Ip.IpV6Config != null)
         {
            ipv6ThroughDhcp = virtualNic.Spec.Ip.IpV6Config.DhcpV6Enabled;
            automaticIPv6 = virtualNic.Spec.Ip.IpV6Config.AutoConfigurationEnabled;

            var tmpIPv6 = new List<IPv6Address>();
            if (virtualNic.Spec.Ip.IpV6Config.IpV6Address != null)
            {
               foreach (var addr in virtualNic.Spec.Ip.IpV6Config.IpV6Address)
               {
                  // All new IPv6 formats should be added here
                  tmpIPv6.Add(new IPv6AddressImpl(addr.IpAddress, addr.PrefixLength));
                  // Every address is returned whatever its origin, but only those whose lowercased
                  // origin equals `MANUAL_IPv6_ADDRESS_TYPE` count toward `ipv6Enabled`.
                  hasIPv6Addresses |= addr.Origin.ToLower() == MANUAL_IPv6_ADDRESS_TYPE;
               }
            }
            ipv6 = tmpIPv6.ToArray();
         }

         // true in cases when manual IPv6 addresses exist or setting for dhcpV6 or automatic IPv6 is enabled
         ipv6Enabled = virtualNic.Spec.Ip.IpV6Config == null ? (bool?) null : 
            ipv6ThroughDhcp == true || automaticIPv6 == true || hasIPv6Addresses;
      }

      /// <summary>
      /// Creates a HostSpesification object based on the parameter values.
      /// In the cases where some parameter is not supplied but a HostVirtualNicSpec is available, creates the value based on the previous spec.
      /// </summary>
      /// <param name="ipAddress">IP addresss of the netword interface</param>
      /// <param name="subnetMask">SubnetMAsk of the network interface </param>
      /// <param name="useDhcp">Flag idicating if DHCP will be used</param>
      /// <param name="macAddress">MAC address of the interface</param>
      /// <param name="mtu">MTU of the interface</param>
      /// <param name="oldSpec">The previous HostSpesification</param>
      /// <param name="ipv6ThroughDhcp">Flag indicating if IPv6 ip will be resolved through DHCP</param>
      /// <param name="automaticIPv6">Flag indicating if IPv6 addresses will be automatically configured</param>
      /// <param name="ipv6">IPv6 addresses of the host</param>
      /// <param name="ipv6Enabled">Flag indicating if IPv6 is enabled on the host</param>
      /// <param name="hostId">ID of the host</param>
      /// <param name="networkSystemRef">Reference to the network system</param>
      /// <returns>A HostSpesification representing the new specs</returns>
      private HostVirtualNicSpec CreateHostVirtualNicSpec(string ipAddress, string subnetMask, bool useDhcp, 
                                                 string macAddress, int? mtu, bool? ipv6ThroughDhcp, 
                                                 bool? automaticIPv6, IEnumerable<string> ipv6, bool? ipv6Enabled,
                                                 HostVirtualNicSpec oldSpec, string hostId,
                                                 ManagedObjectReference networkSystemRef)
        {
            HostVirtualNicSpec virtualNicSpec = new HostVirtualNicSpec();

            HostIpConfig ipConfig = new HostIpConfig();
            // With an address given, the mask comes from the argument, else from the old spec,
            // else an error is thrown. Example: a new IP with no mask, on a NIC whose spec has a
            // mask, keeps the old mask.
            if (!String.IsNullOrEmpty(ipAddress))
            {
                SharedParameterHelper.TryValidateIpAddress(ipAddress);
                ipConfig.IpAddress = ipAddress;

                if (!String.IsNullOrEmpty(subnetMask))
                {
                    SharedParameterHelper.TryValidateSubnetMask(subnetMask);
                    ipConfig.SubnetMask = subnetMask;
                }
                else if (oldSpec != null && oldSpec.Ip != null && !string.IsNullOrEmpty(oldSpec.Ip.SubnetMask))
                {
                    ipConfig.SubnetMask = oldSpec.Ip.SubnetMask;
                }
                else
                {
                   throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                      "Client20_VirtualNetworkServiceImpl_CreateHostVirtualNicSpec_SubnetMaskRequired",
                      EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidArgument,
                      null,
                      null,
                      typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                      ResourceHelper.ResourceService,
                      _client.ConnectionId);
                }

            }
            else
            {
                // With no address given, DHCP is turned on only when requested. Otherwise the old
                // static address and mask are copied. With neither DHCP nor an old spec,
                // `ipConfig` carries no address at all.
                if(useDhcp)
                {
                    ipConfig.Dhcp = useDhcp;
                }
                else if(oldSpec != null)
                {
                    ipConfig.IpAddress = oldSpec.Ip.IpAddress;
                    ipConfig.SubnetMask = oldSpec.Ip.SubnetMask;
                }
            }

            HostIpConfigIpV6AddressConfiguration ipv6AddressConfiguration = null;
            // Any IPv6 argument, even `ipv6Enabled` = false, first requires IPv6 to be enabled on
            // the host. Otherwise an invalid-operation error naming the host is thrown.
            if(ipv6ThroughDhcp != null || automaticIPv6 != null || ipv6 != null || ipv6Enabled != null)
            {
                if(!IsIPv6EnabledOnHost(hostId, networkSystemRef))
                {
                   throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                      "Client20_VirtualNetworkServiceImpl_CreateHostVirtualNicSpec_IPv6NotEnabledOnHost",
                      EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.InvalidOperation,
                      hostId,
                      null,
                      typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                      ResourceHelper.ResourceService,
                      _client.ConnectionId);
               }

               ipv6AddressConfiguration = new HostIpConfigIpV6AddressConfiguration();
               // Keyed by lowercased "address/prefix" from `GetIPv6Address`. Duplicate inputs
               // therefore collapse to one entry, and the old addresses below can be matched
               // against the new ones.
               Dictionary<string, HostIpConfigIpV6Address> ipv6Addresses = new Dictionary<string, HostIpConfigIpV6Address>();

                // if ipv6 is set to false, set the DHCPV6 and AutomaticIPv6 to false too
                if (ipv6Enabled != null && ipv6Enabled == false)
                {
                   ipv6AddressConfiguration.AutoConfigurationEnabled = false;
                   ipv6AddressConfiguration.DhcpV6Enabled = false;
                }
                else
                {
                   ipv6AddressConfiguration.DhcpV6Enabled = ipv6ThroughDhcp;
                   ipv6AddressConfiguration.AutoConfigurationEnabled = automaticIPv6;

                   if (ipv6 != null)
                   {
                      foreach (string nextIpStr in ipv6)
                      {
                         HostIpConfigIpV6Address converted = new HostIpConfigIpV6Address();
                         // "2001:db8::5/64" gives address "2001:db8::5" and prefix 64. An entry
                         // without a slash gets `IPv6_DEFAULT_PREFIX_LENGTH`. A non-numeric prefix
                         // makes `int.Parse` throw.
                         string[] components = nextIpStr.Split('/');
                         converted.IpAddress = components[0];
                         converted.PrefixLength = components.Length > 1 ? int.Parse(components[1]) : IPv6_DEFAULT_PREFIX_LENGTH;
                         converted.Origin = MANUAL_IPv6_ADDRESS_TYPE;
                         converted.Operation = "add";
                         ipv6Addresses[GetIPv6Address(converted)] = converted;
                      }
                   }
                }

                // Only manual-origin old addresses are reconciled. Example: old {A/64, B/64} and
                // new {B/64, C/64} give "remove" for A and "add" for C, and B is dropped because
                // it already exists. If `ipv6` was not supplied but another IPv6 flag was, every
                // old manual address is marked "remove".
                if (oldSpec != null && oldSpec.Ip.IpV6Config != null && oldSpec.Ip.IpV6Config.IpV6Address != null)
                {
                    foreach (var oldAddr in oldSpec.Ip.IpV6Config.IpV6Address)
                    {
                        // All IPv6 address types which may exist to the host should be processed separatelly in case their values should be preserved
                        if (oldAddr.Origin == MANUAL_IPv6_ADDRESS_TYPE)
                        {
                            if (!ipv6Addresses.ContainsKey(GetIPv6Address(oldAddr)))
                            {
                                // This changes the address object inside `oldSpec` itself, which
                                // is then reused as the removal entry.
                                oldAddr.Lifetime = null;
                                oldAddr.Operation = "remove";
                                ipv6Addresses[GetIPv6Address(oldAddr)] = oldAddr;
                            }
                            else
                            {
                                ipv6Addresses.Remove(GetIPv6Address(oldAddr));
                            }
                        }
                    }
                }

                var addresses = new List<HostIpConfigIpV6Address>(ipv6Addresses.Values);
                // Puts every "remove" entry before every "add" entry. A remove compared with an
                // add returns -1, and an add compared with a remove returns 1. `List.Sort` is not
                // stable, so the order within each group is not kept.
                addresses.Sort(delegate(HostIpConfigIpV6Address x, HostIpConfigIpV6Address y)
                {
                    if(x.Operation == "remove") return y.Operation == "remove" ? 0 : -1;
                    return y.Operation == "add" ? 0 : 1;
                });
                // When nothing needs to be added or removed, null is sent instead of an empty
                // array.
                ipv6AddressConfiguration.IpV6Address = addresses.Count > 0 ? addresses.ToArray() : null;
            }
                
            // Stays null when no IPv6 argument was given, so the existing IPv6 setup is not part
            // of the spec.
            ipConfig.IpV6Config = ipv6AddressConfiguration;
            virtualNicSpec.Ip = ipConfig;
            //If no MacAddress is specified use the old one.
            virtualNicSpec.Mac = macAddress ?? (oldSpec != null ? oldSpec.Mac : null);
            // MTU falls back to the old spec in the same way as the MAC address.
            virtualNicSpec.Mtu = mtu ?? (oldSpec != null ? oldSpec.Mtu : (int?)null);

            return virtualNicSpec;
        }

        /// <summary>
        /// Builds the match key. Address "FE80::1" with prefix 64 becomes "fe80::1/64", so hex case
        /// differences do not produce both an add and a remove for the same address.
        /// </summary>
        private static string GetIPv6Address(HostIpConfigIpV6Address addr)
        {
            return String.Format("{0}/{1}", addr.IpAddress, addr.PrefixLength).ToLower();
        }
        #endregion

        #region PhysicalNic HostVirtualNic

      /// <summary>
      /// Reads the `networkInfo.pnic` property of the network system and wraps the first physical
      /// NIC whose device name equals `vnicDevice` exactly. It returns null when the list is
      /// missing or nothing matches.
      /// </summary>
      private PhysicalNicInterop GetPhysicalNic(string vmHostId, ManagedObjectReference networkSystemRef, string vnicDevice)
      {
         PhysicalNicInterop nic = null;
         PhysicalNic[] nics = (PhysicalNic[])_client.MoService.GetMoSingleProperty(networkSystemRef, "networkInfo.pnic");
         if (nics != null)
         {
            foreach (var pNIC in nics)
            {
               if (pNIC.Device.Equals(vnicDevice))
               {
                  nic = new PhysicalNicImpl(
                          pNIC,
                          vmHostId,
                          InteropHelper.ConvertToStringId(networkSystemRef), _client);
                  break;
               }
            }
         }
         return nic;
      }

       #endregion
   }
}

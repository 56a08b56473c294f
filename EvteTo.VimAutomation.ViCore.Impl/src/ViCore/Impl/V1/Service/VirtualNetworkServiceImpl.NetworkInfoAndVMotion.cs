/*
 * Reads and writes the NIC teaming settings of a host's standard virtual switch, and builds host
 * network and vMotion information from server data. GetNicTeamingPolicy fetches the switch, fills
 * in any missing policy objects, reads the beacon interval, and hands the teaming policy to
 * ExtractPolicySettings, which turns the server's strings into enum values and works out which
 * NICs are unused. ApplyNewSettings goes the other way: it merges requested changes into a switch
 * spec, with null arguments meaning "leave as is". CreateVmHostNetworkInfo wraps a HostNetworkInfo
 * by way of four list builders. The remaining helpers look up the network system and vMotion
 * system references through the host's configManager properties, and SelectVMotionNic uses them to
 * select or deselect the vMotion NIC; everything talks to the server through the shared _client
 * field.
 */
using System;
using System.Collections.Generic;
using Vim = EvteTo.Vim;
using ViCore = EvteTo.VimAutomation.ViCore.Interop.V1;
using Hicore = EvteTo.VimAutomation.ViCore.Impl.V1;
using Hi = EvteTo.VimAutomation.ViCore.Impl.V1;
using HiService = EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using HiNetwork = EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using System.Collections;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   public partial class VirtualNetworkServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.VirtualNetworkService
   {
      #region Private members

      // Private helpers

      private static void ApplyNewSettings(Vim.HostVirtualSwitchSpec spec, string[] bridgeNicList, EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy? balancingPolicy, EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.NetworkFailoverDetectionPolicy? failoverDetectionPolicy, int? beaconInterval, bool? notifySwitches, bool? failbackEnabled, IList<ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop> makeNicActive, IList<ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop> makeNicStandby, IList<ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop> makeNicUnused)
      {

         // BridgeNicList, normalization for Beacon
         if (beaconInterval != null)
         {
            // bridge
            spec.Bridge = new Vim.HostVirtualSwitchBondBridge
            {
               Beacon = new EvteTo.Vim.HostVirtualSwitchBeaconConfig
               {
                  Interval = beaconInterval.Value
               },
               NicDevice = bridgeNicList
            };
         }


         //  LoadBalancingPolicy
         if (balancingPolicy != null)
         {
            // Maps the enum to the server's policy string, the inverse of the switch in
            // ExtractPolicySettings. Any other value throws ArgumentException after Bridge may
            // already have been replaced. The method dereferences spec.Policy.NicTeaming, its
            // FailureCriteria and its NicOrder directly, so the caller must supply them non-null.
            // When beaconInterval is null, bridgeNicList is ignored and the existing Bridge is
            // kept.
            switch (balancingPolicy.Value)
            {
               
               case EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.LoadBalanceIP:
                    spec.Policy.NicTeaming.Policy = "loadbalance_ip";
                    break;
                case EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.LoadBalanceSrcMac:
                    spec.Policy.NicTeaming.Policy = "loadbalance_srcmac";
                    break;
                 case EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.LoadBalanceSrcId:
                    spec.Policy.NicTeaming.Policy = "loadbalance_srcid";
                    break;
                 case EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.ExplicitFailover:
                    spec.Policy.NicTeaming.Policy = "failover_explicit";
                    break;
               default:
                  throw new ArgumentException("Unknown LoadBalancingPolicy: " + balancingPolicy.Value);
            }
         }

         //  NetworkFailoverDetectionPolicy
         if (failoverDetectionPolicy != null)
         {
            // CheckBeacon becomes true only for BeaconProbing; any other detection policy, such as
            // LinkStatus, sets it to false, and ExtractPolicySettings reads it back the same way.
            spec.Policy.NicTeaming.FailureCriteria.CheckBeacon = failoverDetectionPolicy.Value == EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.NetworkFailoverDetectionPolicy.BeaconProbing;
         }

         //  NotifySwitches
         if (notifySwitches != null)
         {
            // As with every nullable argument here, null leaves the spec's current value
            // untouched.
            spec.Policy.NicTeaming.NotifySwitches = notifySwitches.Value;
         }


         //  failback support - teaming order
         //  source is enabled or disabled
         if (failbackEnabled != null)
         {
            // Inverted on purpose: failback enabled means RollingOrder false. GetNicTeamingPolicy
            // applies the same inversion when it reads the value back.
            spec.Policy.NicTeaming.RollingOrder = !failbackEnabled.Value;
         }


         // assemble active nics
         Dictionary<string, bool> activeNicHashMap = new Dictionary<string, bool>();

         // The active set is the requested active NICs plus the current active NICs, minus every
         // NIC requested as standby or unused; the dictionary serves only as a set and its values
         // are never read. Example: current active [vmnic0, vmnic1], makeNicActive [vmnic2],
         // makeNicStandby [vmnic1] gives the active keys vmnic2 and vmnic0. An empty result is
         // stored as null, not as an empty array.
         if (makeNicActive != null)
         {
            foreach (ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop nic in makeNicActive)
            {
                if (!activeNicHashMap.ContainsKey(nic.DeviceName))
                {
                    activeNicHashMap.Add(nic.DeviceName, true);
                }
            }
         }
         
         // add (existing/old) active nics if not already present:
         if (spec.Policy.NicTeaming.NicOrder.ActiveNic != null)
         {
             // Reads the spec's current ActiveNic before it is overwritten after the removals, so
             // this must run before that assignment.
             foreach (string activeNic in spec.Policy.NicTeaming.NicOrder.ActiveNic)
             {
                 if (!activeNicHashMap.ContainsKey(activeNic))
                 {
                     activeNicHashMap.Add(activeNic, true);
                 }
             }
         }
         // remove the standby ones
         if (makeNicStandby != null)
         {
            // A NIC moved to standby leaves the active list even if it is currently active.
            foreach (ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop unUsed in makeNicStandby)
            {
               if (activeNicHashMap.ContainsKey(unUsed.DeviceName))
               {
                  activeNicHashMap.Remove(unUsed.DeviceName);
               }
            }
         }
         // remove the unused ones
         if (makeNicUnused != null)
         {
            // Unused NICs are dropped from both lists and recorded nowhere; a NIC counts as unused
            // by being on the switch but in neither list, which is how ExtractPolicySettings
            // derives it.
            foreach (ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop unUsed in makeNicUnused)
            {
               if (activeNicHashMap.ContainsKey(unUsed.DeviceName))
               {
                  activeNicHashMap.Remove(unUsed.DeviceName);
               }
            }
         }
         
         // convert to new active list
         spec.Policy.NicTeaming.NicOrder.ActiveNic = activeNicHashMap.Keys.Count > 0 ? new List<String>(activeNicHashMap.Keys).ToArray() : null;

         // assemble Standby nics
         {
            // Mirrors the active block: requested standby plus current standby, minus requested
            // active and unused. Continuing the example, with current standby [vmnic3], standby
            // becomes vmnic1 and vmnic3, and an empty result is stored as null.
            Dictionary<string, bool> standbyNicHashMap = new Dictionary<string, bool>();
         
            // add makeNicStandby
            if (makeNicStandby != null)
            {
               foreach (ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop nic in makeNicStandby)
               {
                  if (!standbyNicHashMap.ContainsKey(nic.DeviceName))
                  {
                     standbyNicHashMap.Add(nic.DeviceName, true);
                  }
               }
            }
            // add existing
            if (spec.Policy.NicTeaming.NicOrder.StandbyNic != null)
            {
               foreach (string standbyNicId in spec.Policy.NicTeaming.NicOrder.StandbyNic)
               {
                  if (!standbyNicHashMap.ContainsKey(standbyNicId))
                  {
                     standbyNicHashMap.Add(standbyNicId, true);
                  }
               }
            }
            // remove makeNicActive
            if (makeNicActive != null)
            {
               // Because each list removes the NICs requested for the other, a NIC passed in both
               // makeNicActive and makeNicStandby ends up in neither list.
               foreach (ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop nic in makeNicActive)
               {
                  if (standbyNicHashMap.ContainsKey(nic.DeviceName))
                  {
                     standbyNicHashMap.Remove(nic.DeviceName);
                  }
               }
            }
            // remove unused
            if (makeNicUnused != null)
            {
               foreach (ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop nic in makeNicUnused)
               {
                  if (standbyNicHashMap.ContainsKey(nic.DeviceName))
                  {
                     standbyNicHashMap.Remove(nic.DeviceName);
                  }
               }
            }
            // convert back to array
            spec.Policy.NicTeaming.NicOrder.StandbyNic = standbyNicHashMap.Keys.Count > 0 ? new List<String>(standbyNicHashMap.Keys).ToArray() : null;
         }         
      }

      #endregion



      #region VirtualNetworkService

      /// <summary>
      /// Builds the teaming policy view of a switch from the server's current HostVirtualSwitch,
      /// looked up by the interop object's host id and name.
      /// </summary>
      public ViCore.Interop.V1.Host.Networking.NicTeamingVirtualSwitchPolicyInterop GetNicTeamingPolicy(ViCore.Interop.V1.Host.Networking.VirtualSwitchInterop virtualSwitch)
      {
         try {

            // A null switch is reported as a cmdlet-terminating InvalidArgument; the first catch
            // below rethrows it unchanged.
            if (virtualSwitch == null)
            {
               throw new Types.V1.ErrorHandling.InvalidArgument("Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_SwitchNotSpecified",
                                                               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Unknown,
                                                               Resources.Strings.Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_SwitchNotSpecified,
                                                               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.CmdletTerminatingError,
                                                               null, null, null, _client.ConnectionId, null, null, null, null, null);
            }
            
            // A name with no matching switch on the host comes back as null and is reported with
            // category ObjectNotFound.
            Vim.HostVirtualSwitch vs = GetHostVirtualSwitchByName(virtualSwitch.VMHostId, virtualSwitch.Name);
            
            if (vs == null)
            {
               throw new Types.V1.ErrorHandling.InvalidArgument("Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_SwitchNotFound",
                                                               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                                                               Resources.Strings.Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_SwitchNotFound,
                                                               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.CmdletTerminatingError,
                                                               null, null, null, _client.ConnectionId, null, null, null, null, null);
            }
            
         
            // Fills in missing policy objects on the fetched switch so the reads below do not fail
            // on null. The filled NicTeaming object is the same one passed as the last constructor
            // argument.
            if (vs.Spec.Policy == null)
            {
               vs.Spec.Policy = new Vim.HostNetworkPolicy();
            }
            if (vs.Spec.Policy.NicTeaming == null)
            {
               vs.Spec.Policy.NicTeaming = new Vim.HostNicTeamingPolicy();
            }
         
         
            // --- BEACON INTERVAL ---
            int? beaconInterval = null;
            // A beacon interval exists only when the bridge is a bond bridge that has a beacon
            // config; otherwise it stays null.
            if (vs.Spec.Bridge != null && vs.Spec.Bridge is EvteTo.Vim.HostVirtualSwitchBondBridge)
            {
               Vim.HostVirtualSwitchBondBridge bridge = (Vim.HostVirtualSwitchBondBridge) vs.Spec.Bridge;
               if (bridge.Beacon != null)
               {
                  beaconInterval = bridge.Beacon.Interval;
               }
            }
         
            Vim.HostNicTeamingPolicy policy = vs.Spec.Policy.NicTeaming;
 

            // --- BALANCING POLICY & FAILOVER DETECT POLICY ---
            EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy loadBalancingPolicy;
            EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.NetworkFailoverDetectionPolicy failoverDetectionPolicy;
            String[] unused;
		       // Turns the policy string and CheckBeacon into enum values and works out the NICs
		       // on the switch that are in neither order list.
		       ExtractPolicySettings(virtualSwitch, policy, out loadBalancingPolicy, out failoverDetectionPolicy, out unused);
         
            // Null server flags default as follows: NotifySwitches and CheckBeacon become false,
            // and a null RollingOrder means failback is true. NicOrder and FailureCriteria are
            // dereferenced directly.
            return new HiNetwork.NicTeamingVirtualSwitchPolicyImpl(_client, virtualSwitch.Key, virtualSwitch.Uid, beaconInterval, loadBalancingPolicy, failoverDetectionPolicy, 
               policy.NotifySwitches ?? false, !(policy.RollingOrder ?? false), policy.NicOrder.ActiveNic, policy.NicOrder.StandbyNic, unused, policy.FailureCriteria.CheckBeacon ?? false, virtualSwitch.VMHostId, policy);

         
         } catch (EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException) {
            // VimExceptions pass through untouched so their own error id and category survive.
            throw;
         } catch (Exception e) {
            // Any other failure, including the ArgumentException for an unrecognized policy
            // string, is wrapped into a VimException by the client's error service.
            throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkServiceImpl_GetNicTeamingPolicy_Error", EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Unknown, e);
         }

      }
      #endregion

      #region Private

		/// <summary>
		/// Reverse mapping of ApplyNewSettings: server teaming policy to enums, plus the list of
		/// switch NICs that are neither active nor standby.
		/// </summary>
		private static void ExtractPolicySettings(EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.VirtualSwitchInterop virtualSwitch, Vim.HostNicTeamingPolicy nicTeamingPolicy, out EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy loadBalancingPolicy, out EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.NetworkFailoverDetectionPolicy failoverDetectionPolicy, out String[] unused)
		{
			// Lower-casing makes the match case-insensitive; a string outside the four known
			// values throws ArgumentException.
			switch (nicTeamingPolicy.Policy.ToLower())
			{
				case "loadbalance_ip":
					loadBalancingPolicy = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.LoadBalanceIP;
					break;
				case "loadbalance_srcmac":
					loadBalancingPolicy = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.LoadBalanceSrcMac;
					break;
				case "loadbalance_srcid":
					loadBalancingPolicy = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.LoadBalanceSrcId;
					break;
				case "failover_explicit":
					loadBalancingPolicy = EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.LoadBalancingPolicy.ExplicitFailover;
					break;
				default:
					throw new ArgumentException("Unknown LoadBalancingPolicy: " + nicTeamingPolicy.Policy);
			}

			// A null CheckBeacon is treated as false, which yields LinkStatus.
			failoverDetectionPolicy = (nicTeamingPolicy.FailureCriteria.CheckBeacon ?? false) ? EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.NetworkFailoverDetectionPolicy.BeaconProbing : EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.NetworkFailoverDetectionPolicy.LinkStatus;

			// --- STANDBY NICS AND UNUSED NICS ---
			List<string> freeNicList = new List<string>();
			// Starts from every NIC on the switch and removes the active and standby ones.
			// Example: switch NICs [vmnic0, vmnic1, vmnic2], active [vmnic0], standby [vmnic1]
			// leaves unused [vmnic2]. A switch with no NIC list yields no unused NICs.
			if (virtualSwitch.Nic != null)
			{
             freeNicList.AddRange(virtualSwitch.Nic);
				if (nicTeamingPolicy.NicOrder.ActiveNic != null)
				{
					foreach (string id in nicTeamingPolicy.NicOrder.ActiveNic)
					{
						// List.Remove drops only the first match, and ids not on the switch are
						// ignored.
						freeNicList.Remove(id);
					}
				}
				if (nicTeamingPolicy.NicOrder.StandbyNic != null)
				{
					foreach (string id in nicTeamingPolicy.NicOrder.StandbyNic)
					{
						freeNicList.Remove(id);
					}
				}
			}
			// An empty result becomes null rather than an empty array, matching how
			// ApplyNewSettings stores empty lists.
			unused = freeNicList.Count > 0 ? freeNicList.ToArray() : null;
		}   

      #endregion


      /// <summary>
      /// Reports whether IPv6 is enabled on the host by reading networkInfo from its network
      /// system.
      /// </summary>
      private bool IsIPv6EnabledOnHost(String hostId, Vim.ManagedObjectReference networkSystemRef)
      {
          
         // result value
         bool result = false;

         // is this host version sufficient ...
         if (!_client.ComputeResourceService.IsVMHostVersionSupported(hostId, 4, 0))
         {
            // The version check sits outside the try, so a host below 4.0 raises this exception
            // instead of quietly returning false.
            throw EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException("Client20_VirtualNetworkServiceImpl_IsIPv6EnabledOnHost_OldApiVersion",
                                                                                                          EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
                                                                                                          null, null,
                                                                                                          typeof(EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                                                                                                          ResourceHelper.ResourceService, _client.ConnectionId);
         }


         Vim.VimClient vimClient = _client.ConnectivityService.ViNetClient;

         // read network info from the backend
         Vim.HostNetworkSystem hostNs = new Vim.HostNetworkSystem(vimClient, networkSystemRef);
         try {

            // Fetches only the networkInfo property into the view before it is read.
            hostNs.UpdateViewData(new string[] {"networkInfo"});
            bool? flag  = hostNs.NetworkInfo.IpV6Enabled;
            // True only when the server value is present and true; a null flag counts as false.
            result = flag.GetValueOrDefault() && flag.HasValue;

         } catch (Exception) {
            // Any failure while fetching or reading, including a null NetworkInfo, is reported as
            // false.
            result = false;
         }

         return result;

      }
      
      /// <summary>
      /// Wraps raw host network info in an interop object. The distributed port group map is passed
      /// to the virtual NIC wrappers so they can resolve port groups.
      /// </summary>
      internal ViCore.Interop.V1.Host.Networking.VMHostNetworkInfoInterop CreateVmHostNetworkInfo(string hostId, string hostNetworkSystemId, Vim.HostNetworkInfo hostNetworkInfo, Dictionary<string, HiNetwork.DistributedPortGroupImpl> dvPortgroupList)
      {
         List<ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop> physicalNicList = GetHostPhysicalNicList(hostId, hostNetworkSystemId, hostNetworkInfo);
         List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop> evteToNicList = GetHostConsoleNicList(hostId, hostNetworkSystemId, hostNetworkInfo, dvPortgroupList);
         List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop> vmKernelNicList = GetHostVmKernelNicList(hostId, hostNetworkSystemId, hostNetworkInfo, dvPortgroupList);
         List<ViCore.Interop.V1.Host.Networking.VirtualSwitchInterop> virtualSwitchList = GetHostVirtualSwitchList(hostId, hostNetworkSystemId, hostNetworkInfo);

         // The console route config is optional and every field read from it falls back to null.
         // IpRouteConfig and DnsConfig are read directly, so they must be present.
         return new HiNetwork.VMHostNetworkInfoImpl(
                                                     hostId, EvteTo.VimAutomation.Sdk.Types.V1.DistinguishedName.AppendRdn(_client.ConnectionId, "VMHost", hostId), 
                                                     hostNetworkInfo.ConsoleIpRouteConfig != null ? hostNetworkInfo.ConsoleIpRouteConfig.DefaultGateway : null,
                                                     hostNetworkInfo.IpRouteConfig.DefaultGateway, hostNetworkInfo.IpRouteConfig.GatewayDevice, 
                                                     hostNetworkInfo.ConsoleIpRouteConfig != null ? hostNetworkInfo.ConsoleIpRouteConfig.GatewayDevice : null, hostNetworkInfo.DnsConfig.Address,
                                                     hostNetworkInfo.DnsConfig.Dhcp, hostNetworkInfo.DnsConfig.VirtualNicDevice,
                                                     hostNetworkInfo.DnsConfig.DomainName, hostNetworkInfo.DnsConfig.HostName, hostNetworkInfo.DnsConfig.SearchDomain, 
                                                     virtualSwitchList.ToArray(), physicalNicList.ToArray(), evteToNicList.ToArray(), vmKernelNicList.ToArray(),
                                                     hostNetworkSystemId, hostNetworkInfo.IpV6Enabled, 
                                                     hostNetworkInfo.ConsoleIpRouteConfig != null ? hostNetworkInfo.ConsoleIpRouteConfig.IpV6DefaultGateway : null,
                                                     hostNetworkInfo.ConsoleIpRouteConfig != null ? hostNetworkInfo.ConsoleIpRouteConfig.IpV6GatewayDevice : null,
                                                     hostNetworkInfo.IpRouteConfig.IpV6DefaultGateway, hostNetworkInfo.IpRouteConfig.IpV6GatewayDevice,
                                                     _client, hostNetworkInfo
                                                  );
      }

      /// <summary>
      /// Each list builder turns a missing server array into an empty list, so the ToArray calls
      /// above yield empty arrays, never null.
      /// </summary>
      private List<ViCore.Interop.V1.Host.Networking.VirtualSwitchInterop> GetHostVirtualSwitchList(String hostId, String networkSystemId, Vim.HostNetworkInfo hostNetworkInfo)
      {
         List<ViCore.Interop.V1.Host.Networking.VirtualSwitchInterop> items = new List<ViCore.Interop.V1.Host.Networking.VirtualSwitchInterop>();
         if (hostNetworkInfo.Vswitch != null)
         {
            foreach (Vim.HostVirtualSwitch item in hostNetworkInfo.Vswitch)
            {
               items.Add(InitVirtualSwitch(item, networkSystemId, hostId));
            }
         }
         return items;
      }
      
      private List<ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop> GetHostPhysicalNicList(String hostId, String hostNetworkSystemId, Vim.HostNetworkInfo hostNetworkInfo)
      {
         List<ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop> items = new List<ViCore.Interop.V1.Host.Networking.Nic.PhysicalNicInterop>();
         if (hostNetworkInfo.Pnic != null)
         {
            foreach (Vim.PhysicalNic item in hostNetworkInfo.Pnic)
            {
                // Each physical NIC is wrapped with its host and network system ids so the wrapper
                // can refer back to them.
                items.Add(new Hicore.Host.Networking.Nic.PhysicalNicImpl(item, hostId, hostNetworkSystemId, _client));
            }
         }
         return items;
      }
      
      private List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop> GetHostConsoleNicList(String hostId, String hostNetworkSystemId, Vim.HostNetworkInfo hostNetworkInfo, Dictionary<string, HiNetwork.DistributedPortGroupImpl> dvPortgroupList)
      {
         List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop> items = new List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop>();
         if (hostNetworkInfo.ConsoleVnic != null)
         {
            foreach (Vim.HostVirtualNic item in hostNetworkInfo.ConsoleVnic)
            {
                // Console virtual NICs come from ConsoleVnic; VMkernel NICs are built from Vnic in
                // the next builder.
                items.Add(new Hicore.Host.Networking.Nic.HostConsoleVirtualNicImpl(item, hostId, hostNetworkSystemId, dvPortgroupList, _client));
            }
         }
         return items;
      }
      
      private List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop> GetHostVmKernelNicList(String hostId, String hostNetworkSystemId, Vim.HostNetworkInfo hostNetworkInfo, Dictionary<String, HiNetwork.DistributedPortGroupImpl> dvPortgroupList)
      {
         List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop> items = new List<ViCore.Interop.V1.Host.Networking.Nic.HostVirtualNicInterop>();
         if (hostNetworkInfo.Vnic != null)
         {
            foreach (Vim.HostVirtualNic item in hostNetworkInfo.Vnic)
            {
                // Same construction as the console NICs, but from the Vnic array and with the
                // VMkernel wrapper type.
                items.Add(new Hicore.Host.Networking.Nic.HostVMKernelVirtualNicImpl(item, hostId, hostNetworkSystemId, dvPortgroupList, _client));
            }
         }
         return items;
      }
      
      /// <summary>
      /// Returns null when the host's network system id cannot be read.
      /// </summary>
      private Vim.ManagedObjectReference GetNetworkSystemRefByHostId(String hostId)
      {
         Vim.ManagedObjectReference networkSystemRef = null;
         String networkSystemId = GetNetworkSystemIdByHostId(hostId);
         if (networkSystemId != null)
         {
            networkSystemRef = InteropHelper.ConvertToMoRef(networkSystemId);
         }
         return networkSystemRef;
      }

      private String GetNetworkSystemIdByHostId(String hostId)
      {
         // Requests the single property configManager.networkSystem of the host.
         Vim.ObjectContent[] Objs = _client.MoService.GetMoPropertyList(InteropHelper.ConvertToMoRef(hostId), Hi.Inventory.VMHostImpl.ClassInfo.TypeName, new String[] {"configManager.networkSystem"});
         String networkSystemId = null;
         if (Objs != null && Objs.Length > 0 && Objs[0].PropSet != null && Objs[0].PropSet.Length > 0)
         {
            // Only one property was requested, so the first PropSet entry holds it; an empty
            // result leaves the id null.
            networkSystemId = InteropHelper.ConvertToStringId((EvteTo.Vim.ManagedObjectReference) Objs[0].PropSet[0].Val);
         }
         return networkSystemId;
      }

      private String GetVMotionSelectedNic(Vim.ManagedObjectReference vMotionSystemRef) 
      {
         String selectedNic = null;
         // Same pattern as the network system lookup: one property, netConfig.selectedVnic, read
         // from the first PropSet entry, with null when absent.
         Vim.ObjectContent[] objs = _client.MoService.GetMoPropertyList(vMotionSystemRef, "HostVMotionSystem", new String[] { "netConfig.selectedVnic" });
         if (objs != null && objs.Length > 0 && objs[0].PropSet != null && objs[0].PropSet.Length > 0)
         {
            selectedNic = (String)objs[0].PropSet[0].Val;
         }
         return selectedNic;
      }

      private Vim.ManagedObjectReference GetVMotionSystemRefByHostId(String hostId)
      {
         // Unlike the network system lookup, there is no null check here; the property value is
         // cast directly.
         return (Vim.ManagedObjectReference)_client.MoService.GetMoSingleProperty(InteropHelper.ConvertToMoRef(hostId), "configManager.vmotionSystem");
      }

      private void SelectVMotionNic(String hostId, string nicDeviceId, bool selected)
      {
         // Selects or deselects the host's vMotion virtual NIC through its vMotion system.
         Vim.HostVMotionSystem vmotionSystem = new Vim.HostVMotionSystem(_client.ConnectivityService.ViNetClient, GetVMotionSystemRefByHostId(hostId));
         if (selected)
         {
            vmotionSystem.SelectVnic(nicDeviceId);
            // After selecting, reads Migrate.Enabled. A missing key yields null, and
            // Convert.ToInt64 of null is 0, so a missing key also triggers the error.
            Hashtable advChanges = _client.SystemManagementService.GetVmHostAdvancedConfiguration(hostId, new String[] { "Migrate.Enabled" });
            if (Convert.ToInt64(advChanges["Migrate.Enabled"]) == 0)
            {
               // Reported through ProcessError with severity Error rather than thrown, and the
               // selection made above stays in place.
               EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(new EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException("Client20_SystemManagementServiceImpl_SelectVMotionNic_NotEnabledOnHost", EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Unknown, EvteTo.VimAutomation.ViCore.Impl.Resources.Strings.Client20_SystemManagementServiceImpl_SelectVMotionNic_NotEnabledOnHost,
                                                                                                                                                                                                            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null, null, null, _client.ConnectionId));
            }
         }
         else
         {
            // Deselecting clears whichever NIC is selected; nicDeviceId is not used on this path.
            vmotionSystem.DeselectVnic();
         }
      }

   }
}

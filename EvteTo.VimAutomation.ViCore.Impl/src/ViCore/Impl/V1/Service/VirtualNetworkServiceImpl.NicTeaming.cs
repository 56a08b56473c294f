/*
 * Changes the NIC teaming policy of a standard virtual switch or of a port group on an ESX host,
 * then returns the resulting teaming policy. Each public method first finds the host that owns the
 * switch or port group, either directly from the host id carried by the Impl policy type or by
 * scanning every host. It then reads the current spec from the host, lets ApplyNewSettings change
 * that spec in place from the nullable arguments, and sends the spec back through
 * HostNetworkSystem. For port groups, each setting can also be inherited from the switch or pinned
 * to its currently computed value.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.Management.Automation;

   using EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using InvalidArgument = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidArgument;

   public partial class VirtualNetworkServiceImpl : VirtualNetworkService
   {
      /// <summary>
      /// <see cref="VirtualNetworkService.SetNicTeamingVirtualSwitchPolicy"/>
      /// </summary>
      public NicTeamingPolicyInterop SetNicTeamingVirtualSwitchPolicy(
         NicTeamingVirtualSwitchPolicyInterop policy, 
         LoadBalancingPolicy? balancingPolicy, 
         NetworkFailoverDetectionPolicy? failoverDetectionPolicy, 
         int? beaconInterval, 
         bool? notifySwitches, 
         bool? failbackEnabled, 
         IList<PhysicalNicInterop> makeNicActive, 
         IList<PhysicalNicInterop> makeNicStandby, 
         IList<PhysicalNicInterop> makeNicUnused)
      {
         // Stays null unless a host is found; both lookup branches below only assign it on a
         // match, and the null check after them turns a miss into an exception.
         VMHostInterop hostService = null;

         // If user name the host it will accelerate looking up
         if (policy is NicTeamingVirtualSwitchPolicyImpl)
         {
            // Only the Impl policy type is trusted to carry VmHostId, so this branch asks the
            // inventory for that single host instead of walking every host's switches.
            var currentHosts = this._client.InventoryService.GetVMHost(
               new[] { policy.VmHostId },
               (IList<string>)null,
               (IList<VIContainerInterop>)null,
               true,
               (IList<Interop.V1.DatastoreManagement.DatastoreInterop>)null,
               (IList<VMHostState>)null,
               (IList<ResourcePoolInterop>)null,
               (IList<VirtualMachineInterop>)null,
               (List<DistributedSwitchInterop>)null);
            // Only a result of exactly one host is accepted; zero or several hosts leave
            // hostService null, which ends in the host-not-found error.
            if (currentHosts != null && currentHosts.Count == 1)
            {
               hostService = currentHosts[0];
            }
         }
         // otherwise we have to do slow search.
         else
         {
            // With no host id, every host is fetched so their switches can be searched for the
            // policy's switch key.
            var currentHosts = this._client.InventoryService.GetVMHost(
               (IList<string>)null,
               (IList<string>)null,
               (IList<VIContainerInterop>)null,
               true,
               (IList<Interop.V1.DatastoreManagement.DatastoreInterop>)null,
               (IList<VMHostState>)null,
               (IList<ResourcePoolInterop>)null,
               (IList<VirtualMachineInterop>)null,
               (List<DistributedSwitchInterop>)null);

            // The inner break only leaves the switch loop, so this flag is what stops the outer
            // host loop once the first matching host is found.
            bool notFound = true;
            foreach (VMHostInterop hostEntry in currentHosts)
            {
               IEnumerable<VirtualSwitchInterop> switches = this.GetVirtualSwitch(hostEntry);
               foreach (VirtualSwitchInterop virtualSwitch in switches)
               {
                  // Switch keys are compared across all hosts, and the first host whose switch key
                  // matches wins.
                  if (virtualSwitch.Key == policy.VirtualSwitchId)
                  {
                     hostService = hostEntry;
                     notFound = false;
                     break;
                  }
               }
               if (!notFound)
               {
                  break;
               }
            }
         }

         // Reached when neither branch matched a host; the error carries the connection id so it
         // can be tied to the session.
         if (hostService == null)
         {
            throw new InvalidArgument(
               "Client20_VirtualNetworkServiceImpl_HostNotFound",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
               Resources.Strings.Client20_VirtualNetworkServiceImpl_HostNotFound, // MessageString
               Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, // severity
               null,
               null,
               null,
               this._client.ConnectionId, // connectionId
               null,
               null,
               null,
               null,
               null);

         }

         // The switch list is read again from the host itself by id, so the spec changed below is
         // the host's current one and not the inventory copy.
         HostVirtualSwitch[] virtualSwitchList = this.GetHostVirtualSwitchList(hostService.Id);

         HostVirtualSwitch virtualSwitchData = Array.Find(
            virtualSwitchList,
            item => item.Key == policy.VirtualSwitchId);
         // The host was found, but its switch list has no entry with this key, so there is no spec
         // to change.
         if (virtualSwitchData == null)
         {
            throw new Sdk.Types.V1.ErrorHandling.VimException.VimException(
               "Client20_VirtualNetworkServiceImpl_SetNicTeamingVirtualSwitchPolicy_SwitchNotFound",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
               Resources.Strings.Client20_VirtualNetworkServiceImpl_SetNicTeamingVirtualSwitchPolicy_SwitchNotFound, // message
               Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error,
               null,
               null,
               null,
               this._client.ConnectionId);
         }

         // This spec object is changed in place by ApplyNewSettings and then sent as is, so it
         // must not be re-read between those two steps.
         HostVirtualSwitchSpec virtualSwitchSpec = virtualSwitchData.Spec;

         ManagedObjectReference networkSystemRef = this.GetNetworkSystemRefByHostId(hostService.Id);

         // The switch is fetched again by network system and name so its Nic list can be passed to
         // ApplyNewSettings together with the spec.
         VirtualSwitchInterop currentSwitch = this.GetVirtualSwitch(networkSystemRef, virtualSwitchData.Name);

         // All optional arguments are forwarded unchanged; the switch variant also takes
         // beaconInterval, which the port group variant does not.
         ApplyNewSettings(
            virtualSwitchSpec,
            currentSwitch.Nic,
            balancingPolicy,
            failoverDetectionPolicy,
            beaconInterval,
            notifySwitches,
            failbackEnabled,
            makeNicActive,
            makeNicStandby,
            makeNicUnused);

         // The update goes through the host's network system, found from the host id, and the
         // switch is named by its Name, not by its key.
         HostNetworkSystem hns = new HostNetworkSystem(
            this._client.ConnectivityService.ViNetClient,
            networkSystemRef);
         hns.UpdateVirtualSwitch(virtualSwitchData.Name, virtualSwitchSpec);

         // The returned policy is built by GetNicTeamingPolicy from the switch object fetched
         // before the update call.
         return this.GetNicTeamingPolicy(currentSwitch);
      }

      /// <summary>
      /// <see cref="VirtualNetworkService.SetNicTeamingVirtualPortGroupPolicy"/>
      /// </summary>
      public NicTeamingPolicyInterop SetNicTeamingVirtualPortGroupPolicy(
         NicTeamingVirtualPortGroupPolicyInterop policy,
         LoadBalancingPolicy? balancingPolicy, 
         NetworkFailoverDetectionPolicy? failoverDetectionPolicy, 
         bool? notifySwitches, 
         bool? failbackEnabled, 
         IList<PhysicalNicInterop> makeNicActive, 
         IList<PhysicalNicInterop> makeNicStandby, 
         IList<PhysicalNicInterop> makeNicUnused, 
         bool? inheritFailback, 
         bool? inheritFailoverOrder, 
         bool? inheritLoadBalancingPolicy, 
         bool? inheritNetworkFailoverDetectionPolicy, 
         bool? inheritNotifySwitches)
      {
         // The whole lookup and update is wrapped so that errors which are not VimExceptions reach
         // the caller converted; the switch method above has no such wrapper.
         try
         {
            VMHostInterop hostService = null;
            // Same fast path as for switches: only the Impl policy type supplies VmHostId for a
            // direct host lookup.
            if (policy is NicTeamingVirtualPortGroupPolicyImpl)
            {
               // A result with exactly one host is required; anything else leaves hostService
               // null.
               var currentHosts = this._client.InventoryService.GetVMHost(new[] { policy.VmHostId }, (IList<string>)null, (IList<VIContainerInterop>)null, true, (IList<Interop.V1.DatastoreManagement.DatastoreInterop>)null, (IList<VMHostState>)null, (IList<ResourcePoolInterop>)null, (IList<VirtualMachineInterop>)null, (List<DistributedSwitchInterop>)null);
               if (currentHosts != null && currentHosts.Count == 1)
               {
                  hostService = currentHosts[0];
               }
            }
            else
            {
               // We can do this only as port group key is unique so far
               List<VMHostInterop> currentHosts = this._client.InventoryService.GetVMHost(null, null, null, true, null, null, null, null, null);
               // Needed because break only exits the inner port group loop; the flag then ends the
               // host loop at the first host that has the key.
               bool notFound = true;
               foreach (VMHostInterop hostEntry in currentHosts)
               {
                  IEnumerable<VirtualPortGroupInterop> portGroups = this.GetVirtualPortGroup(hostEntry);
                  foreach (VirtualPortGroupInterop groupEntry in portGroups)
                  {
                     if (groupEntry.Key == policy.VirtualPortGroupId)
                     {
                        hostService = hostEntry;
                        notFound = false;
                        break;
                     }
                  }
                  if (!notFound)
                  {
                     break;
                  }
               }
            }
            // Neither lookup found a host that owns this port group key.
            if (hostService == null)
            {
               throw new InvalidArgument(
                  "Client20_VirtualNetworkServiceImpl_HostNotFound",
                  Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                  Resources.Strings.Client20_VirtualNetworkServiceImpl_HostNotFound, // MessageString
                  Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, // severity
                  null,
                  null,
                  null,
                  this._client.ConnectionId, // connectionId
                  null,
                  null,
                  null,
                  null,
                  null);

            }

            // These three stay null until the port group is found; a missing group throws before
            // any of them is used.
            HostPortGroupSpec groupSpec = null;
            HostNetworkPolicy computedPolicy = null;
            VirtualPortGroupInterop virtualPortGroup = null;
            var portGroupList = this.GetHostPortGroupList(hostService.Id);

            // The port group is looked up by key in the host's own list, so groupSpec is the
            // host's current spec.
            var portGroup = Array.Find(portGroupList, (item => item.Key == policy.VirtualPortGroupId));
            if (portGroup != null)
            {
               groupSpec = portGroup.Spec;
               // ComputedPolicy is the policy currently in effect for the group; ApplyNewSettings
               // copies values from it whenever an inherit flag is false.
               computedPolicy = portGroup.ComputedPolicy;
               // The group is also fetched as an interop object, by switch, network system, host
               // and name, so the result can be built from it after the update.
               var currentGroups = CommonUtil.CollectStreamToArray(this.GetVirtualPortGroup(
                  portGroup.Vswitch,
                  this.GetNetworkSystemIdByHostId(hostService.Id),
                  hostService.Id,
                  portGroup.Spec.Name));
               virtualPortGroup = currentGroups[0];
            }
            else
            {
               // The missing port group key goes into the exception both as the target object and
               // as the message argument.
               throw Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                  "Client20_VirtualNetworkServiceImpl_SetNicTeamingVirtualPortGroupPolicy_MissingPortGroup",
                  Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ObjectNotFound,
                  policy.VirtualPortGroupId,
                  null,
                  typeof(Sdk.Types.V1.ErrorHandling.VimException.VimException),
                  ResourceHelper.ResourceService,
                  this._client.ConnectionId,
                  new object[] { policy.VirtualPortGroupId });
            }
            // Must run before UpdatePortGroup, since it changes groupSpec in place and the update
            // sends that object.
            ApplyNewSettings(
               groupSpec,
               computedPolicy,
               balancingPolicy,
               failoverDetectionPolicy,
               notifySwitches,
               failbackEnabled,
               makeNicActive,
               makeNicStandby,
               makeNicUnused,
               inheritFailback,
               inheritFailoverOrder,
               inheritLoadBalancingPolicy,
               inheritNetworkFailoverDetectionPolicy,
               inheritNotifySwitches);
            HostNetworkSystem hns = new HostNetworkSystem(this._client.ConnectivityService.ViNetClient, this.GetNetworkSystemRefByHostId(hostService.Id));

            // The port group is named by its spec name in the update call.
            hns.UpdatePortGroup(groupSpec.Name, groupSpec);

            return this.GetNicTeamingPolicy(virtualPortGroup);
         }
         catch (Sdk.Types.V1.ErrorHandling.VimException.VimException)
         {
            throw;
         }
         catch (Exception e)
         {
            // Any other error, such as a server fault from the update call, is turned into a
            // VimException with an undefined category.
            Sdk.Types.V1.ErrorHandling.VimException.VimException vimEx = this._client.ErrorService.ConvertRawServerException(
               "Client20_VirtualNetworkServiceImpl_SetNicTeamingPolicy_Error",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Undefined,
               e);
            throw vimEx;

         }
      }


      /// <summary>
      /// Changes the port group spec in place from the nullable arguments. For each setting an
      /// explicit value wins; when it is null, the matching inherit flag decides: true sets the
      /// field to null, false copies the value from computedPolicy, and a null flag leaves the
      /// field as it is. The NIC order breaks this pattern: inheritOrder is checked before the
      /// three NIC lists, so when it is set the lists are ignored.
      /// </summary>
      private static void ApplyNewSettings(
         HostPortGroupSpec spec,
         HostNetworkPolicy computedPolicy,
         LoadBalancingPolicy? balancingPolicy,
         NetworkFailoverDetectionPolicy? failoverDetectionPolicy,
         bool? notifySwitches,
         bool? failbackEnabled,
         IList<PhysicalNicInterop> makeNicActive,
         IList<PhysicalNicInterop> makeNicStandby,
         IList<PhysicalNicInterop> makeNicUnused,
         bool? inheritFailback,
         bool? inheritOrder,
         bool? inheritBalancingPolicy,
         bool? inheritFailoverDetectionPolicy,
         bool? inheritNotifySwitches)
      {
         // Created when missing so that every assignment below has a teaming object to write to.
         if (spec.Policy.NicTeaming == null)
         {
            spec.Policy.NicTeaming = new HostNicTeamingPolicy();
         }
         // An explicit balancing policy takes priority, so inheritBalancingPolicy is only read
         // when this is null.
         if (balancingPolicy != null)
         {
            switch (balancingPolicy)
            {
               case LoadBalancingPolicy.LoadBalanceIP:
                  spec.Policy.NicTeaming.Policy = "loadbalance_ip";
                  break;
               case LoadBalancingPolicy.LoadBalanceSrcMac:
                  spec.Policy.NicTeaming.Policy = "loadbalance_srcmac";
                  break;
               case LoadBalancingPolicy.LoadBalanceSrcId:
                  spec.Policy.NicTeaming.Policy = "loadbalance_srcid";
                  break;
               case LoadBalancingPolicy.ExplicitFailover:
                  spec.Policy.NicTeaming.Policy = "failover_explicit";
                  break;
               default:
                  // Reached by any enum value other than the four mapped ones; it throws before
                  // the spec is sent.
                  throw new System.ArgumentException("Unknown LoadBalancingPolicy: " + balancingPolicy);
            }
         }
         else if (inheritBalancingPolicy != null)
         {
            if (inheritBalancingPolicy == true)
            {
               spec.Policy.NicTeaming.Policy = null;
            }
            else
            {
               // Inherit set to false copies the effective policy into the spec, so later changes
               // on the switch no longer reach this group.
               spec.Policy.NicTeaming.Policy = computedPolicy.NicTeaming.Policy;
            }
         }
         if (failoverDetectionPolicy != null)
         {
            if (spec.Policy.NicTeaming.FailureCriteria == null)
            {
               spec.Policy.NicTeaming.FailureCriteria = new HostNicFailureCriteria();
            }
            // Only BeaconProbing turns beacon checking on; any other detection value sets
            // CheckBeacon to false.
            spec.Policy.NicTeaming.FailureCriteria.CheckBeacon = failoverDetectionPolicy == NetworkFailoverDetectionPolicy.BeaconProbing;
         }
         else if (inheritFailoverDetectionPolicy != null)
         {
            if (inheritFailoverDetectionPolicy == true)
            {
               spec.Policy.NicTeaming.FailureCriteria = null;
            }
            else
            {
               spec.Policy.NicTeaming.FailureCriteria = computedPolicy.NicTeaming.FailureCriteria;
            }
         }
         if (notifySwitches != null)
         {
            spec.Policy.NicTeaming.NotifySwitches = notifySwitches;
         }
         else if (inheritNotifySwitches != null)
         {
            // Same rule as above: an inherit flag of true clears the field, and false pins the
            // currently computed value.
            spec.Policy.NicTeaming.NotifySwitches = inheritNotifySwitches == true ? null : computedPolicy.NicTeaming.NotifySwitches;
         }
         if (failbackEnabled != null)
         {
            // The spec stores the inverse of failback: failbackEnabled true gives RollingOrder
            // false, and false gives true.
            spec.Policy.NicTeaming.RollingOrder = !failbackEnabled;
         }
         else if (inheritFailback != null)
         {
            spec.Policy.NicTeaming.RollingOrder = inheritFailback == true ? null : computedPolicy.NicTeaming.RollingOrder;
         }
         // Checked before the NIC lists, so inheritFailoverOrder set to true or false overrides
         // any makeNic arguments passed with it.
         if (inheritOrder != null)
         {
            spec.Policy.NicTeaming.NicOrder = inheritOrder == true ? null : computedPolicy.NicTeaming.NicOrder;
         }
         else if (makeNicActive != null || makeNicStandby != null || makeNicUnused != null)
         {
            if (spec.Policy.NicTeaming.NicOrder == null)
            {
               // With no order of its own, the spec starts from the computed order, or from an
               // empty one, so that the lists are merged into the order now in effect.
               spec.Policy.NicTeaming.NicOrder = computedPolicy.NicTeaming.NicOrder ?? new HostNicOrderPolicy();
            }

            // Active nics
            Dictionary<string, bool> activeNicNames = new Dictionary<string, bool>();
            if (makeNicActive != null)
            {
               foreach (var virtualPhysicalNicInterop in makeNicActive)
               {
                  if (!activeNicNames.ContainsKey(virtualPhysicalNicInterop.DeviceName))
                  {
                     activeNicNames.Add(virtualPhysicalNicInterop.DeviceName, true);
                  }
               }
            }
            // Requested active NICs are added first and the existing active ones after them. For
            // example, with active vmnic0 and vmnic1 and makeNicStandby holding vmnic1, the set
            // becomes vmnic0 and vmnic1, and the standby removal below leaves only vmnic0.
            if (spec.Policy.NicTeaming.NicOrder != null && spec.Policy.NicTeaming.NicOrder.ActiveNic != null)
            {
               foreach (var deviceName in spec.Policy.NicTeaming.NicOrder.ActiveNic)
               {
                  if (!activeNicNames.ContainsKey(deviceName))
                  {
                     activeNicNames.Add(deviceName, true);
                  }
               }
            }
            // remove the nics which need to be standby
            if (makeNicStandby != null)
            {
               foreach (var virtualPhysicalNicInterop in makeNicStandby)
               {
                  // A NIC named in both makeNicActive and makeNicStandby is removed here, and it
                  // is also removed from the standby set below, so it ends up in neither list.
                  if (activeNicNames.ContainsKey(virtualPhysicalNicInterop.DeviceName))
                  {
                     activeNicNames.Remove(virtualPhysicalNicInterop.DeviceName);
                  }
               }
            }
            // remove the nics which need to be unused;
            if (makeNicUnused != null)
            {
               foreach (var virtualPhysicalNicInterop in makeNicUnused)
               {
                  // Unused NICs are removed from the active set; a NIC that is in neither final
                  // array is unused.
                  if (activeNicNames.ContainsKey(virtualPhysicalNicInterop.DeviceName))
                  {
                     activeNicNames.Remove(virtualPhysicalNicInterop.DeviceName);
                  }
               }
            }
            // apply
            spec.Policy.NicTeaming.NicOrder.ActiveNic = activeNicNames.Keys.Count > 0 
               ? new List<string>(activeNicNames.Keys).ToArray()
               : null;

            // StandBy nics!
            Dictionary<string, bool> standbyNicNames = new Dictionary<string, bool>();
            // Built the same way as the active set: requested standby NICs first, then the
            // existing standby ones.
            if (makeNicStandby != null)
            {
               foreach (var virtualPhysicalNicInterop in makeNicStandby)
               {
                  if (!standbyNicNames.ContainsKey(virtualPhysicalNicInterop.DeviceName))
                  {
                     standbyNicNames.Add(virtualPhysicalNicInterop.DeviceName, true);
                  }
               }
            }
            if (spec.Policy.NicTeaming.NicOrder != null && spec.Policy.NicTeaming.NicOrder.StandbyNic != null)
            {
               // Continuing the example above, the existing standby list adds vmnic2 after the
               // requested vmnic1, giving vmnic1 and vmnic2.
               foreach (var deviceName in spec.Policy.NicTeaming.NicOrder.StandbyNic)
               {
                  if (!standbyNicNames.ContainsKey(deviceName))
                  {
                     standbyNicNames.Add(deviceName, true);
                  }
               }
            }
            // remove the nics which need to be active;
            if (makeNicActive != null)
            {
               foreach (var virtualPhysicalNicInterop in makeNicActive)
               {
                  // A NIC that was asked to become active is removed from standby, so it cannot
                  // stay in both lists.
                  if (standbyNicNames.ContainsKey(virtualPhysicalNicInterop.DeviceName))
                  {
                     standbyNicNames.Remove(virtualPhysicalNicInterop.DeviceName);
                  }
               }
            }
            // remove the nics which need to be unused;
            if (makeNicUnused != null)
            {
               foreach (var virtualPhysicalNicInterop in makeNicUnused)
               {
                  // Unused NICs are removed from standby too, which leaves them out of both
                  // arrays.
                  if (standbyNicNames.ContainsKey(virtualPhysicalNicInterop.DeviceName))
                  {
                     standbyNicNames.Remove(virtualPhysicalNicInterop.DeviceName);
                  }
               }
            }
            // apply
            spec.Policy.NicTeaming.NicOrder.StandbyNic = standbyNicNames.Keys.Count > 0 
               ? new List<string>(standbyNicNames.Keys).ToArray() 
               : null;
         }
      }
   }
}

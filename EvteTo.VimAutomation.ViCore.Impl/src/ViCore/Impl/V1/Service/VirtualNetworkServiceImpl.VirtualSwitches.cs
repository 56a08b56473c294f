/*
 * Creates, updates and removes standard virtual switches on a host through its network system, and
 * lists a host's NICs either directly or by distributed switch. Switch writes send a
 * HostVirtualSwitchSpec to HostNetworkSystem, then re-read "networkInfo.vswitch" by name, so
 * callers get the server's resulting state, turned into VirtualSwitchImpl by InitVirtualSwitch.
 * Server failures are wrapped by ErrorService.ConvertRawServerException with a resource key. The
 * distributed-port helpers build a DistributedVirtualSwitchPortConnection by checking the switch,
 * port group or port against the host's DVS config target, and throw invalid-argument errors when
 * a check fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Impl.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.VirtualDevice;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10;
using ManagedObjectNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    /// <summary>
    /// Contains VimClient related implementations for virtual network services.
    /// </summary>
    public partial class VirtualNetworkServiceImpl : EvteTo.VimAutomation.ViCore.Interop.V1.Service.VirtualNetworkService
    {
        /// <summary>
        /// Create a new VirtualSwitch
        /// </summary>
        /// <param name="host">The VMHostInterop entity.</param>
        /// <param name="name">The name of the new virtual switch.</param>
        /// <param name="numPorts">The number of ports.</param>
        /// <param name="nicList">The names of the physical NICs.</param>
        /// <param name="mtu">Optional. Mtu for this virtual switch.</param>
        /// <returns>VirtualSwitchInterop object that was created.</returns>
        public VirtualSwitchInterop NewVirtualSwitch(VMHostInterop host, string name, int numPorts,
                                                     string[] nicList, int? mtu)
        {
            // The host's network system reference is used for the add call and for the read that
            // follows it.
            var networkSystemRef = GetNetworkSystemRefByHostId(host.Id);

            // A null mtu goes to the server as unset rather than as zero.
            var spec = new HostVirtualSwitchSpec
                       {
                           NumPorts = numPorts,
                           Mtu = mtu
                       };
            // A bridge is set only when there is at least one NIC; with a null or empty list the
            // switch is created without uplinks.
            if (nicList != null && nicList.Length > 0)
            {
                spec.Bridge = new HostVirtualSwitchBondBridge { NicDevice = nicList };
            }

            var vViNetworkSystem = new HostNetworkSystem(_client.ConnectivityService.ViNetClient,
                                                         networkSystemRef);
            try
            {
                vViNetworkSystem.AddVirtualSwitch(name, spec);
            }
            catch (Exception ex)
            {
                // Any exception from the add call is rethrown as a converted error under this
                // resource key, so nothing is read back after a failed add.
                throw _client.ErrorService.ConvertRawServerException("Client20_VmHostServiceImpl_NewVirtualSwitch_ViError",
                                                                     ex);
            }

            // Re-reads the switch by name instead of building it from the spec, so the result
            // holds server-filled values such as the key and NumPortsAvailable; this is null if
            // the name is not found.
            return GetVirtualSwitch(networkSystemRef, name);
        }

        /// <summary>
        /// Updates a virtual switch
        /// </summary>
        /// <param name="virtualSwitch">The virtual switch that should be updated.</param>
        /// <param name="numPorts">Optional. The new number of ports.</param>
        /// <param name="nicList">Optional. The names of the physical NICs.</param>
        /// <param name="mtu">Optional. Mtu for this virtual switch.</param>
        /// <returns>The updated VirtualSwitchInterop definition.</returns>
        public VirtualSwitchInterop SetVirtualSwitch(VirtualSwitchInterop virtualSwitch, int? numPorts,
                                                     string[] nicList, int? mtu)
        {
            // Stays null on the not-found path, which is what is returned if ProcessError does not
            // throw.
            VirtualSwitchInterop vSwitchModified = null;
            // The cast needs a VirtualSwitchImpl; any other VirtualSwitchInterop throws
            // InvalidCastException before any server call.
            var networkSystemRef = InteropHelper.ConvertToMoRef(((VirtualSwitchImpl)virtualSwitch).NetworkSystemId);
            // Starts from the switch's current full spec, so every field the caller leaves null is
            // sent back unchanged.
            HostVirtualSwitchSpec vSwitchSpec = GetVirtualSwitchSpec(networkSystemRef, virtualSwitch.Name);

            // A null spec means no switch with this name exists on that network system any more.
            if (vSwitchSpec != null)
            {
                // A null numPorts keeps the port count already in the spec.
                if (numPorts != null)
                {
                    vSwitchSpec.NumPorts = (int)numPorts;
                }

                // A null nicList leaves both the bridge and the NIC teaming order as they are;
                // only a non-null list changes them.
                if (nicList != null)
                {
                    if (nicList.Length > 0)
                    {
                        // A missing NicOrder is created so the active list can be assigned.
                        if (vSwitchSpec.Policy.NicTeaming.NicOrder == null)
                        {
                            vSwitchSpec.Policy.NicTeaming.NicOrder = new HostNicOrderPolicy();
                        }

                        // Set the order of the Network Interface Cards according to the specified list.
                        vSwitchSpec.Policy.NicTeaming.NicOrder.ActiveNic = nicList;
                        // Clearing the standby list makes every given NIC active in the given
                        // order; for example {"vmnic1","vmnic0"} makes vmnic1 first and vmnic0
                        // second, with none on standby.
                        vSwitchSpec.Policy.NicTeaming.NicOrder.StandbyNic = null;
                        // Any other bridge type is replaced with a bond bridge, because only a
                        // bond bridge holds an array of NIC devices.
                        if (vSwitchSpec.Bridge == null || !(vSwitchSpec.Bridge is HostVirtualSwitchBondBridge))
                        {
                            vSwitchSpec.Bridge = new HostVirtualSwitchBondBridge();
                        }

                        ((HostVirtualSwitchBondBridge)vSwitchSpec.Bridge).NicDevice = nicList;
                    }
                    else
                    {
                        // Reset the order of the Network Interface Cards for the switch.
                        vSwitchSpec.Bridge = null;
                        // An empty array removes both the bridge and the teaming order, which
                        // leaves the switch without physical uplinks.
                        vSwitchSpec.Policy.NicTeaming.NicOrder = null;
                    }
                }
                // Mtu is only overwritten when given, so a null mtu keeps the current value.
                if (mtu != null)
                {
                    vSwitchSpec.Mtu = mtu;
                }

                var vViNetworkSystem = new HostNetworkSystem(_client.ConnectivityService.ViNetClient,
                                                             networkSystemRef);
                try
                {
                    // The switch is found by its current name; the whole modified spec replaces
                    // the server's spec.
                    vViNetworkSystem.UpdateVirtualSwitch(virtualSwitch.Name, vSwitchSpec);
                }
                catch (Exception ex)
                {
                    throw _client.ErrorService.ConvertRawServerException(
                        "Client20_VirtualNetworkService_SetVirtualSwitch25_ViError", ex);
                }

                // Re-reads the switch so the result shows what the server applied.
                vSwitchModified = GetVirtualSwitch(networkSystemRef, virtualSwitch.Name);
            }
            else
            {
                // Builds an ObjectNotFound client-side error tied to this connection instead of
                // calling the server with a missing spec.
                var ex = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper.CreateClientSideException(
                    "Client20_VirtualNetworkService_SetVirtualSwitch_ObjectNotFound",
                    ErrorCategory.ObjectNotFound, null, null,
                    typeof(ManagedObjectNotFound), ResourceHelper.ResourceService, _client.ConnectionId);

                CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
            }

            return vSwitchModified;
        }

        /// <summary>
        /// Remove a given virtual switch.
        /// </summary>
        /// <param name="vswitch">The virtual switch to remove.</param>
        public void RemoveVirtualSwitch(VirtualSwitchInterop vswitch)
        {
            // The cast needs a VirtualSwitchImpl, because the network system id is taken from it.
            var networkSystemRef = InteropHelper.ConvertToMoRef(((VirtualSwitchImpl)vswitch).NetworkSystemId);
            // Port groups are removed first only when the server's About.Version passes the 5.0
            // check; for other versions the switch is removed directly.
            if (ConnectivityServiceImpl.IsApiVersionSupported(5, 0, null,
                                                              _client.ConnectivityService.ViNetClient.ServiceContent.About.
                                                                  Version))
            {
                RemoveAllPortGroupsFromVSwitch(vswitch);
            }
            var networkSystem = new HostNetworkSystem(_client.ConnectivityService.ViNetClient, networkSystemRef);
            // The switch is removed by name on the same network system that holds it.
            networkSystem.RemoveVirtualSwitch(vswitch.Name);
        }

        #region Private Methods

        private HostVirtualSwitch GetHostVirtualSwitchByName(string hostId, string vSwitchName)
        {
            // Returns the first switch whose name matches exactly (case-sensitive), or null; the
            // list is never null, so Find always gets an array.
            return Array.Find(GetHostVirtualSwitchList(hostId), item => item.Name.Equals(vSwitchName));
        }

        /// <summary>
        /// Returns the live spec object of the first switch with this exact name, or null when the
        /// property is null or no name matches; SetVirtualSwitch edits that object and sends it
        /// back.
        /// </summary>
        private HostVirtualSwitchSpec GetVirtualSwitchSpec(ManagedObjectReference networkSystemRef, string vSwitchName)
        {
            HostVirtualSwitchSpec vSwitchSpec = null;
            // Reads the switches from the network system's networkInfo; GetHostVirtualSwitchList
            // reads the host's config.network instead.
            var vSwitchList = (HostVirtualSwitch[])_client.MoService.GetMoSingleProperty(networkSystemRef,
                                                                                         "networkInfo.vswitch");
            if (vSwitchList != null)
            {
                foreach (var vSwitch in vSwitchList)
                {
                    if (vSwitch.Name == vSwitchName)
                    {
                        vSwitchSpec = vSwitch.Spec;
                        break;
                    }
                }
            }

            return vSwitchSpec;
        }

        /// <summary>
        /// Returns the host's standard switches, or an empty array when the property is null or
        /// reading it throws, so callers can loop without null checks.
        /// </summary>
        private HostVirtualSwitch[] GetHostVirtualSwitchList(string hostId)
        {
            HostVirtualSwitch[] switches = null;
            try
            {
                switches =
                    (HostVirtualSwitch[])
                    _client.MoService.GetMoSingleProperty(InteropHelper.ConvertToMoRef(hostId),
                                                          "config.network.vswitch");
            }
            catch
            {
            }
            // An empty array stands for "no switches" in both the null case and the failure case.
            return switches ?? (new HostVirtualSwitch[] { });
        }

        /// <summary>
        /// Builds the VirtualSwitchImpl view of a server switch, turning its bridge into a flat NIC
        /// name list.
        /// </summary>
        private VirtualSwitchInterop InitVirtualSwitch(HostVirtualSwitch vswitch, string networkSystemId,
                                                       string hostId)
        {
            string[] nicList = null;
            // A bond bridge already holds a NIC array, which is used as it is.
            if (vswitch.Spec.Bridge is HostVirtualSwitchBondBridge)
            {
                nicList = ((HostVirtualSwitchBondBridge)vswitch.Spec.Bridge).NicDevice;
            }
            else if (vswitch.Spec.Bridge is HostVirtualSwitchSimpleBridge)
            {
                // A simple bridge holds one NIC, which is wrapped in a one-item array; any other
                // bridge, or none, gives a null list.
                nicList = new[] { ((HostVirtualSwitchSimpleBridge)vswitch.Spec.Bridge).NicDevice };
            }

            return new VirtualSwitchImpl(_client, vswitch.Key, vswitch.Name, vswitch.NumPorts,
                                         vswitch.NumPortsAvailable, nicList, networkSystemId, vswitch.Mtu, hostId,
                                         vswitch);
        }

        /// <summary>
        /// Returns a virtual switch
        /// </summary>
        /// <param name="networkSystemRef">The networkSystemRef of the host</param>
        /// <param name="vSwitchName">Name of the virtual switch</param>
        /// <returns>The virtual switch or null</returns>
        private VirtualSwitchInterop GetVirtualSwitch(ManagedObjectReference networkSystemRef, string vSwitchName)
        {
            // Stays null when the property is null or no switch has this name.
            VirtualSwitchInterop vswitch = null;

            HostVirtualSwitch[] vSwitchList =
                (HostVirtualSwitch[])_client.MoService.GetMoSingleProperty(networkSystemRef, "networkInfo.vswitch");

            if (vSwitchList != null)
            {
                // The id and the host lookup are worked out once, before the loop, because every
                // match shares the same network system.
                var networkSystemId = InteropHelper.ConvertToStringId(networkSystemRef);
                var hostId = GetHostIdByNetworkSystemId(networkSystemId);
                foreach (HostVirtualSwitch hostVirtualSwitch in vSwitchList)
                {
                    // The first exact, case-sensitive name match wins, and the loop stops there.
                    if (hostVirtualSwitch.Name.Equals(vSwitchName))
                    {
                        vswitch = InitVirtualSwitch(hostVirtualSwitch, networkSystemId, hostId);
                        break;
                    }
                }
            }
            return vswitch;
        }

        /// <summary>
        /// Yields the host switches that carry at least one port group used by the given adapters,
        /// each switch at most once and in the host's switch order.
        /// </summary>
        private IEnumerable<VirtualSwitchInterop> GetFilteredVirtualSwitchList(
            string hostId,
            IEnumerable<NetworkAdapterInterop> networkAdapterStream)
        {
            // Uses the host's config.network list; if that read fails, the list is empty and
            // nothing is yielded.
            var hostVirtualSwitches = GetHostVirtualSwitchList(hostId);
            foreach (var hostVirtualSwitch in hostVirtualSwitches)
            {
                foreach (var networkAdapter in networkAdapterStream)
                {
                    // The adapters are the machine's own, all on its host; a switch is theirs when
                    // one of its port group keys ends with an adapter's network name, as in
                    // GetVmVirtualPortGroup. Each switch is yielded once.
                    if (hostVirtualSwitch.Portgroup != null && !String.IsNullOrEmpty(networkAdapter.NetworkName) &&
                        Array.Exists(hostVirtualSwitch.Portgroup, key => key.EndsWith(networkAdapter.NetworkName)))
                    {
                        // The network system id is looked up again for each switch that is
                        // yielded.
                        yield return InitVirtualSwitch(
                            hostVirtualSwitch, GetNetworkSystemIdByHostId(hostId), hostId);
                        // Stops checking further adapters once one matches, so a switch that
                        // serves several adapters is not yielded twice.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes every port group on the switch in one network update, so that
        /// RemoveVirtualSwitch can then remove the switch itself.
        /// </summary>
        private void RemoveAllPortGroupsFromVSwitch(VirtualSwitchInterop vswitch)
        {
            // Collects the switch's port groups into an array; a null or empty result means
            // nothing needs removing and no server call is made.
            var portGroupArray =
                CommonUtil.CollectStreamToArray(
                    GetVirtualPortGroup(vswitch,
                                        null));
            if (portGroupArray != null && portGroupArray.Length > 0)
            {
                var virtualSwitch = _client.ConnectivityService.ViNetClient;
                var viNetworkSystem =
                    new HostNetworkSystem(virtualSwitch, InteropHelper.ConvertToMoRef(((VirtualSwitchImpl)vswitch).NetworkSystemId));
                // Holds one "remove" change for each port group; for example, three port groups
                // give a Portgroup array of length three.
                var networkConfig = new HostNetworkConfig();
                networkConfig.Portgroup = new HostPortGroupConfig[portGroupArray.Length];
                for (var i = 0; i < portGroupArray.Length; i++)
                {
                    // A remove entry names the port group and its switch; VLAN id and an empty
                    // policy complete the spec object.
                    networkConfig.Portgroup[i] = new HostPortGroupConfig
                                                 {
                                                     ChangeOperation = "remove",
                                                     Spec = new HostPortGroupSpec
                                                            {
                                                                Name = portGroupArray[i].Name,
                                                                VswitchName = vswitch.Name,
                                                                VlanId = portGroupArray[i].VLanId,
                                                                Policy = new HostNetworkPolicy()
                                                            }
                                                 };
                }

                try
                {
                    // The config is sent in "modify" mode, so only the listed port groups change
                    // and the rest of the host's network config stays as it is.
                    viNetworkSystem.UpdateNetworkConfig(networkConfig, "modify");
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown as a converted error before RemoveVirtualSwitch
                    // reaches its remove call.
                    throw _client.ErrorService.ConvertRawServerException(
                        "Client20_VirtualNetworkServiceImpl_RemoveAllPortGroupsFromVSwitch_ViError", ex);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the host's NICs from one query, grouped as physical, then console, then
        /// VMkernel, then narrowed by name and by id.
        /// </summary>
        public HostNicInterop[] GetVMHostNetworkAdapter(VMHostInterop host, bool retrievePhysical,
                                                        bool retrieveConsole, bool retrieveVmKernel, string[] name,
                                                        string[] id)
        {
            var nicResultList = new List<HostNicInterop>();

            Dictionary<string, DistributedPortGroupImpl> dvpgDictionary;
            // A single query returns the host's network system with its NetworkInfo and fills the
            // distributed port group dictionary that the virtual NIC wrappers use.
            var hostNetworkSystem = _client.QueryService.GetVMHostNetworkInfo(InteropHelper.ConvertToMoRef(host.Id), out dvpgDictionary);
            var hostNetworkSystemId = InteropHelper.ConvertToStringId(hostNetworkSystem.MoRef);
            var hostNetworkInfo = hostNetworkSystem.NetworkInfo;

            if (retrievePhysical)
            {
                // Each kind is added only when asked for; with all three flags false the result is
                // empty.
                nicResultList.AddRange(CommonUtil.UpcastList<PhysicalNicInterop, HostNicInterop>(GetHostPhysicalNicList(host.Id, hostNetworkSystemId,
                                                                                    hostNetworkInfo)));
            }

            if (retrieveConsole)
            {
                nicResultList.AddRange(CommonUtil.UpcastList<HostVirtualNicInterop, HostNicInterop>(GetHostConsoleNicList(host.Id, hostNetworkSystemId,
                                                                                   hostNetworkInfo, dvpgDictionary)));
            }

            if (retrieveVmKernel)
            {
                nicResultList.AddRange(CommonUtil.UpcastList<HostVirtualNicInterop, HostNicInterop>(GetHostVmKernelNicList(host.Id, hostNetworkSystemId,
                                                                                    hostNetworkInfo, dvpgDictionary)));
            }

            // An empty name filter is skipped; otherwise only NICs whose Name matches one of the
            // given names are kept, in their existing order.
            if (!CommonUtil.IsEmpty(name))
            {
                nicResultList = new List<HostNicInterop>(EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(nicResultList, "Name", name));
            }

            // The id filter runs on what is left after the name filter, so a NIC must pass both.
            if (!CommonUtil.IsEmpty(id))
            {
                nicResultList = new List<HostNicInterop>(EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(nicResultList, "Id", id));
            }

            return nicResultList.ToArray();
        }

        /// <summary>
        /// Returns the NICs on every host that joins the distributed switch: physical NICs that are
        /// uplinks of the host's proxy switch, and console and VMkernel NICs that sit on a port of
        /// this switch.
        /// </summary>
        public HostNicInterop[] GetVMHostNetworkAdapter(DistributedSwitchInterop distributedSwitch, bool retrievePhysical, bool retrieveConsole, bool retrieveVmKernel, string[] name, string[] id)
        {
            // Distributed switches need API 4.0 or later; this check comes before any query.
            this._client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            var nicResultList = new List<HostNicInterop>();

            Dictionary<string, DistributedPortGroupImpl> dvpgDictionary;
            // The query returns a mixed list of host and network system views for the switch, and
            // fills the port group dictionary.
            List<ViewBase> expandResult = _client.QueryService.GetVMHostNetworkInfoByDistributedSwitch(distributedSwitch.Id, out dvpgDictionary);

            Dictionary<string, HostNetworkSystem> hostMoRefToNetworkSysMo = new Dictionary<string, HostNetworkSystem>();
            List<HostSystem> hostsMoList = new List<HostSystem>();
            // Sorts the views: network systems go into a map keyed by their reference, and hosts
            // go into a list for the loop below.
            foreach (ViewBase obj in expandResult)
            {
                if (obj is HostNetworkSystem)
                {
                    // Dictionary.Add throws if the same network system appears twice.
                    hostMoRefToNetworkSysMo.Add(((ViewBase)((HostNetworkSystem)obj)).MoRef.ToString(), (HostNetworkSystem)obj);
                }
                else if (obj is HostSystem)
                {
                    hostsMoList.Add((HostSystem)obj);
                }
            }

            foreach (HostSystem hostMo in hostsMoList)
            {
                string hostMoRef = InteropHelper.ConvertToStringId(((ViewBase)hostMo).MoRef);
                string hostNetworkSystemMoRef = InteropHelper.ConvertToStringId(hostMo.ConfigManager.NetworkSystem);
                // Finds the host's network system through its ConfigManager reference; the indexer
                // throws if that system was not returned by the query.
                HostNetworkSystem hostNetworkSystemMo = hostMoRefToNetworkSysMo[hostNetworkSystemMoRef];
                var hostNetworkInfo = hostNetworkSystemMo.NetworkInfo;

                if (retrievePhysical)
                {
                    var hostPhysicalNics = new List<HostNicInterop>(CommonUtil.UpcastList<PhysicalNicInterop, HostNicInterop>(GetHostPhysicalNicList(hostMoRef, hostNetworkSystemMoRef, hostNetworkInfo)));
                    // Finds this host's proxy switch for the distributed switch; it throws when
                    // there is none, which ends the whole call.
                    var hostProxySwith = TryGetHostProxySwitch(distributedSwitch.Key, hostNetworkInfo);
                    // Narrows only this host's physical NICs to the proxy switch's physical NICs,
                    // so a NIC is added only when its Id is in that Pnic list. Throws when this
                    // host has no proxy switch for the distributed switch.
                    nicResultList.AddRange(new List<HostNicInterop>(EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(hostPhysicalNics, "Id", hostProxySwith.Pnic)));
                }

                // Console NICs are checked only when the host reports any.
                if (retrieveConsole && hostNetworkInfo.ConsoleVnic != null)
                {
                    foreach (HostVirtualNic hvNic in hostNetworkInfo.ConsoleVnic)
                    {
                        // Only NICs bound to a distributed port whose SwitchUuid equals this
                        // switch's key are kept; NICs on standard switches have no
                        // DistributedVirtualPort and are skipped.
                        if (hvNic.Spec.DistributedVirtualPort != null && hvNic.Spec.DistributedVirtualPort.SwitchUuid == distributedSwitch.Key)
                        {
                            nicResultList.Add(new HostConsoleVirtualNicImpl(hvNic, hostMoRef, hostNetworkSystemMoRef, dvpgDictionary, _client));
                        }
                    }
                }

                // VMkernel NICs use the same rule as console NICs.
                if (retrieveVmKernel && hostNetworkInfo.Vnic != null)
                {
                    foreach (HostVirtualNic hvNic in hostNetworkInfo.Vnic)
                    {
                        if (hvNic.Spec.DistributedVirtualPort != null && hvNic.Spec.DistributedVirtualPort.SwitchUuid == distributedSwitch.Key)
                        {
                            nicResultList.Add(new HostVMKernelVirtualNicImpl(hvNic, hostMoRef, hostNetworkSystemMoRef, dvpgDictionary, _client));
                        }
                    }
                }
            }

            // Name and id filters apply to the combined list from all hosts, as in the host
            // overload.
            if (!CommonUtil.IsEmpty(name))
            {
                nicResultList = new List<HostNicInterop>(EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(nicResultList, "Name", name));
            }

            if (!CommonUtil.IsEmpty(id))
            {
                nicResultList = new List<HostNicInterop>(EvteTo.VimAutomation.ViCore.Util10Ps.CommonUtil.FilterStream(nicResultList, "Id", id));
            }

            return nicResultList.ToArray();
        }

        /// <summary>
        /// Returns the first proxy switch whose DvsUuid equals the distributed switch key.
        /// </summary>
        private static HostProxySwitch TryGetHostProxySwitch(string distributedSwitchKey, HostNetworkInfo hostNetworkInfo)
        {
            HostProxySwitch hostProxySwitch = null;

            // A null ProxySwitch array means no match, and so leads to the throw below.
            if (hostNetworkInfo.ProxySwitch != null)
            {
                foreach (HostProxySwitch proxySwitch in hostNetworkInfo.ProxySwitch)
                {
                    if (proxySwitch.DvsUuid == distributedSwitchKey)
                    {
                        hostProxySwitch = proxySwitch;
                        break;
                    }
                }
            }

            if (hostProxySwitch == null)
            {
                // A missing proxy switch is reported as an invalid argument rather than as a null
                // return.
                throw ExceptionHelper.NewInvalidArgument(
                    "Client20_VirtualNetworkServiceImpl_TryGetHostProxySwitch_NotFound",
                    "HostProxySwitch");
            }

            return hostProxySwitch;
        }

        /// <summary>
        /// Builds the connection a virtual NIC needs to join a distributed switch on a host, either
        /// by port group name or by a given port key.
        /// </summary>
        private DistributedVirtualSwitchPortConnection TryGetDVPortConnection(DistributedSwitchInterop dvSwitch, VMHostInterop host, string portGroupName, string portKey)
        {
            // Needs API 4.0 or later, like the other distributed switch calls.
            this._client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            var dvSwitchManager = TryGetDVSwitchManager();
            DVSManagerDvsConfigTarget configTarget;
            try
            {
                // Asks the DVS manager which distributed switches and port groups this host can
                // use; a server failure is converted and rethrown.
                configTarget = dvSwitchManager.QueryDvsConfigTarget(InteropHelper.ConvertToMoRef(host.Id), null);
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkService_TryGetDVPortConnection_ViError", ex);
            }

            if (configTarget == null)
            {
                throw ExceptionHelper.NewInvalidArgument("Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_ConfigTargetNotfound",
                                                         "configTarget");
            }

            // Checks that the switch is usable from this host; the returned info gives the switch
            // UUID and reference used below.
            var dvSwitchInfo = TryValidateDistributedSwitchAgainstDvsConfigTarget(dvSwitch, host, configTarget);
            var portConnection = new DistributedVirtualSwitchPortConnection();
            portConnection.SwitchUuid = dvSwitchInfo.SwitchUuid;
            // A port group name takes precedence, so the port key is ignored when both are given.
            if (!string.IsNullOrEmpty(portGroupName))
            {
                var vpgInfo = TryValidateDVPortGroup(dvSwitchInfo, configTarget, portGroupName);
                portConnection.PortgroupKey = vpgInfo.PortgroupKey;
            }
            else if (!string.IsNullOrEmpty(portKey))
            {
                // The port key path sets both the port and its port group, which are taken from
                // the fetched port.
                var vpInfo = TryValidateDVPort(dvSwitchInfo.DistributedVirtualSwitch, portKey);
                portConnection.PortgroupKey = vpInfo.PortgroupKey;
                portConnection.PortKey = vpInfo.Key;
            }
            else
            {
                // With neither a port group name nor a port key there is nothing to connect to, so
                // this throws.
                throw ExceptionHelper.NewInvalidArgument("Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_PortAndPortGroupNotSpecified",
                                                         "Portgroup");
            }

            return portConnection;
        }

        /// <summary>
        /// Fetches the port with this key on the switch and requires exactly one free, non-uplink
        /// port to match.
        /// </summary>
        internal DistributedVirtualPort TryValidateDVPort(ManagedObjectReference switchMoRef, string portKey)
        {
            DistributedVirtualSwitchPortCriteria dispCriteria = new DistributedVirtualSwitchPortCriteria();
            // The criteria exclude connected ports and uplink ports, so a busy or uplink port with
            // this key finds nothing.
            dispCriteria.Connected = false;
            dispCriteria.UplinkPort = false;
            dispCriteria.PortKey = new[] { portKey };

            var dvSwitchMo = new DistributedVirtualSwitch(_client.ConnectivityService.ViNetClient, switchMoRef);
            DistributedVirtualPort[] dvPorts;
            try
            {
                dvPorts = dvSwitchMo.FetchDVPorts(dispCriteria);
            }
            catch (Exception ex)
            {
                throw _client.ErrorService.ConvertRawServerException("Client20_VirtualNetworkService_TryValidateDVPort_ViError", ex);
            }

            // Zero matches, or more than one, are reported as an invalid port id.
            if (dvPorts == null || dvPorts.Length != 1)
            {
                throw ExceptionHelper.NewInvalidArgument(
                    "Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_PortNotFound", "portId", portKey);
            }
            return dvPorts[0];
        }

        /// <summary>
        /// Finds the port group on this switch by name, case-insensitively, among those the config
        /// target offers the host, then checks that a virtual NIC may use it.
        /// </summary>
        private DistributedVirtualPortgroupInfo TryValidateDVPortGroup(DistributedVirtualSwitchInfo switchInfo, DVSManagerDvsConfigTarget configTarget, string portGroupName)
        {
            DistributedVirtualPortgroupInfo dvPortGroup = null;
            if (configTarget.DistributedVirtualPortgroup != null)
            {
                foreach (var portGr in configTarget.DistributedVirtualPortgroup)
                {
                    // Both the switch UUID and the name must match; for example, "vm network"
                    // matches "VM Network" only on the same switch.
                    if (portGr.SwitchUuid == switchInfo.SwitchUuid &&
                        portGr.PortgroupName.Equals(portGroupName,
                                                    StringComparison.OrdinalIgnoreCase))
                    {
                        dvPortGroup = portGr;
                        break;
                    }
                }
            }

            if (dvPortGroup == null)
            {
                // The error names both the requested port group and the switch it was looked for
                // on.
                throw ExceptionHelper.NewInvalidArgument(
                    "Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_dvPortGroupNotAvailable",
                    "portGroupName",
                    portGroupName, switchInfo.SwitchName);
            }

            TryValidateDVPortGroupForVNicConnection(dvPortGroup);
            return dvPortGroup;
        }

        /// <summary>
        /// Rejects port groups that a virtual NIC may not connect to; it returns without error when
        /// the group is allowed.
        /// </summary>
        internal void TryValidateDVPortGroupForVNicConnection(DistributedVirtualPortgroupInfo dvPortgroupInfo)
        {
            // Uplink port groups are always rejected, whatever the session type.
            if (dvPortgroupInfo.UplinkPortgroup)
            {
                throw ExceptionHelper.NewInvalidArgument(
                    "Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_UplinkPortgroup",
                    "PortgroupName",
                    dvPortgroupInfo.PortgroupName);
            }

            // The port group type string is turned into the enum by its name.
            DistributedVirtualPortgroupPortgroupType type = CommonUtil.ConvertEnumNameBased<DistributedVirtualPortgroupPortgroupType>(dvPortgroupInfo.PortgroupType);

            // On a direct ESX session, early-binding and late-binding groups are rejected, so only
            // other types pass; on other sessions every non-uplink group passes.
            if (_client.ConnectivityService.IsEsxSession())
            {
                if (type == DistributedVirtualPortgroupPortgroupType.earlyBinding || type == DistributedVirtualPortgroupPortgroupType.lateBinding)
                {
                    throw ExceptionHelper.NewInvalidArgument(
                        "Client20_VirtualNetworkServiceImpl_TryGetAvailableDVPortGroup_NotValidPortgroupType",
                        "PortgroupName",
                        dvPortgroupInfo.PortgroupName);
                }
            }
        }

        #endregion
    }
}

/*
 * Lists standard and distributed virtual switches by reading host and network properties from the
 * server through the client's query service. Standard switches are built from each host's
 * "config.network.vswitch" entries with InitVirtualSwitch, which is given the host's network
 * system id and the host id. GetVirtualSwitch filters an incoming switch stream: it reports lookup
 * errors and drops repeated Uids. GetDistributedSwitch walks one property stream that mixes
 * datacenters, distributed port groups and switches, and uses datacenter and port group entries to
 * give each switch a datacenter uid. Every method here is an iterator, so no query or check runs
 * until the caller starts enumerating.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

using EvteTo.Vim;

using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.Host;
using EvteTo.VimAutomation.ViCore.Impl.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Interop.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using System.ComponentModel;

using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VIObjectInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectInterop;
#endregion

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
    public partial class VirtualNetworkServiceImpl : VirtualNetworkService
    {
        #region Get/Retrieve HostVirtualNic

        /// <summary>
        /// Requests only the network system reference and the switch array for this one host, then
        /// yields one switch per array entry. If config, network or vswitch is null, the sequence
        /// is empty.
        /// </summary>
        private IEnumerable<VirtualSwitchInterop> GetVirtualSwitches(VMHostInterop host)
        {
            var hostProps = GetHostSystemProperties(
                ((VIObject)host).Id,
                new string[] { "configManager.networkSystem", "config.network.vswitch" });

            // When the host has no network system reference, switches are still produced with this
            // empty default. GetVirtualSwitchByDv passes null in the same case.
            string networkSystemIdString = "";
            if (hostProps.ConfigManager != null &&
                hostProps.ConfigManager.NetworkSystem != null)
            {
                networkSystemIdString = hostProps.ConfigManager.NetworkSystem.ToString();
            }

            if (hostProps.Config != null &&
                hostProps.Config.Network != null &&
                hostProps.Config.Network.Vswitch != null)
            {
                foreach (var switchProps in hostProps.Config.Network.Vswitch)
                {
                    yield return InitVirtualSwitch(switchProps, networkSystemIdString, ((VIObject)host).Id);
                }
            }
        }
        #endregion

        #region VirtualSwitch Get

        /// <summary>
        /// Re-yields the switches of the given stream in order, without repeats. A null stream
        /// gives an empty sequence. The first lookup failure or null element ends the enumeration,
        /// and switches already yielded stay delivered to the caller.
        /// </summary>
        public IEnumerable<VirtualSwitchBaseInterop> GetVirtualSwitch(
            VIObjectInterop container,
            IEnumerable<VirtualSwitchBaseInterop> stream)
        {
            var streamEnumerator = stream != null
                                       ? stream.GetEnumerator()
                                       : null;

            var uniqueVSList = new Dictionary<string, VirtualSwitchBaseInterop>();
            if (streamEnumerator != null)
            {
                while (true)
                {
                    VirtualSwitchBaseInterop currentVSObj = null;
                    try
                    {
                        // Only the advance of the source stream runs inside the terminating error
                        // scope. The two catch blocks below handle failures that reach here as
                        // exceptions.
                        using (ErrorCallbackScope.CreateTerminatingScope())
                        {
                            if (streamEnumerator.MoveNext())
                            {
                                currentVSObj = streamEnumerator.Current;
                            }
                        }
                    }
                    catch (global::EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.ManagedObjectNotFound me)
                    {
                        // With a container, the not-found error is wrapped as an ObjectNotFound
                        // server error that carries the connection id and the container's name.
                        // Without one, the original exception is reported unchanged.
                        if (container != null)
                        {
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(
                                ExceptionHelper.CreateServerWrapperException(
                                    "Client20_VirtualNetworkServiceImpl_GetVirtualSwitch_ContainerNotFound",
                                        ErrorCategory.ObjectNotFound,
                                        null,
                                        me,
                                        typeof(global::EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException),
                                        ResourceHelper.ResourceService,
                                        _client.ConnectionId,
                                        container.Name));
                        }
                        else
                        {
                            CoreServiceFactory.CoreService.ErrorService.ProcessError(me);
                        }
                        // After the error is reported the loop stops, so no later items of the
                        // stream are read.
                        break;
                    }
                    catch (global::EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException viEx)
                    {
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(viEx);
                        break;
                    }

                    // Duplicates are detected by Uid. If the same switch arrives twice, only its
                    // first occurrence is yielded.
                    if (currentVSObj != null && uniqueVSList.ContainsKey(currentVSObj.Uid))
                    {
                        // If returned set of objects has repeating VirtualSwitch objects we should return only one object.
                        continue;
                    }
                    else if (currentVSObj != null)
                    {
                        uniqueVSList[currentVSObj.Uid] = currentVSObj;
                        yield return currentVSObj;
                    }
                    else
                    {
                        // currentVSObj stays null both when MoveNext returns false and when the
                        // stream yields a null element, so either case ends the enumeration.
                        break;
                    }
                }
            }
        }

        public IEnumerable<VirtualSwitchInterop> GetVirtualSwitchByDv(
            DatacenterInterop datacenter,
            string[] id)
        {
            // The filter spec is scoped to the datacenter's id, or gets null when no datacenter is
            // given.
            var filterSpec = this.GetVirtualNetworkFilterSpec(datacenter != null ? ((VIObject)datacenter).Id : null);
            var filterResults = _client.QueryService.RetrievePropertiesStream(new[] { filterSpec });

            if (filterResults != null)
            {
                using (var switchProps = filterResults.GetEnumerator())
                {
                    while (switchProps.MoveNext())
                    {
                        var oc = switchProps.Current;
                        // Each result object is treated as a host. Its property set is flattened
                        // into a name-keyed dictionary, so a missing property shows up as an
                        // absent key.
                        var oProps = MoGetterHelper.ExtractProperties(oc.PropSet);

                        var vSwitchs = oProps.ContainsKey("config.network.vswitch") ? (HostVirtualSwitch[])oProps["config.network.vswitch"] : null;
                        // The network system id is null when the host result lacks that property.
                        // The host id is the string form of the result object's reference.
                        var networkSystemIdString = oProps.ContainsKey("configManager.networkSystem") ?
                                                        InteropHelper.ConvertToStringId((ManagedObjectReference)oProps["configManager.networkSystem"]) : null;
                        var specifiedHostId = ((object)oc.Obj).ToString();

                        if (vSwitchs != null)
                        {
                            foreach (var switchProps2 in vSwitchs)
                            {
                                yield return InitVirtualSwitch(switchProps2, networkSystemIdString, specifiedHostId);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region DistributedVirtualSwitch Get

        public IEnumerable<DistributedSwitchInterop> GetDistributedSwitch(
            DatacenterInterop datacenter, ManagedObjectReference containerMoRef)
        {
            // The API version check runs on the first MoveNext, before any query is sent.
            _client.ConnectivityService.TryValidateApiVersionSupported(4, 0);

            var vimClient = _client.ConnectivityService.ViNetClient;

            IEnumerable<ObjectContent> filterResults =
                _client.QueryService.RetrievePropertiesStream(
                    new[] {GetDvNetworkFilterSpec(containerMoRef, false)});

            // True only when a container is given and it is not a datacenter. In that case,
            // datacenter entries met in the main loop are ignored.
            bool dvsContainerIsNotDatacenter = (containerMoRef != null) &&
                                               (containerMoRef.Type !=
                                                DatacenterImpl.ClassInfo.TypeName);

            if (filterResults != null)
            {
                // uniqueDVSContent maps a switch reference string to a datacenter uid.
                // networkByDatacenterUid is looked up by a port group's reference string, and the
                // value found becomes that switch's datacenter uid.
                var uniqueDVSContent = new Dictionary<string, string>();
                var uniqueDVSList = new Dictionary<string, DistributedSwitchInterop>();
                var networkByDatacenterUid = new Dictionary<string, string>();

                if (dvsContainerIsNotDatacenter)
                {
                    // The stream is collected into an array so it can be read twice: once to build
                    // the port group map up front, and again in the loop below.
                    filterResults = CommonUtil.CollectStreamToArray(filterResults);
                    networkByDatacenterUid = this.ExtractDatacenterNetworkFromContentList(filterResults);
                }

                foreach (var oc in filterResults)
                {
                    var objectType = oc.Obj.Type;
                    var managedTypeSpecifiedType = ViewBase.GetViewType(objectType);

                    // In the datacenter-scoped case, the map is filled only as datacenter entries
                    // arrive. A port group that comes before its datacenter's entry is skipped at
                    // the lookup below.
                    if (objectType == DatacenterImpl.ClassInfo.TypeName)
                    {
                        if (dvsContainerIsNotDatacenter)
                        {
                            // Not filtered by datacenter, or already handled its own subnetworks.
                            continue;
                        }

                        // Extract the DVS content from the datacenter (the datacenter will hold all its subnets)
                        ExtractDatacenterNetworkFromContent(networkByDatacenterUid, oc);
                        continue;
                    }

                    // Port groups yield no output. They only link a switch to a datacenter: if
                    // port group P maps to uid D and its switch reference prints as S, then
                    // uniqueDVSContent[S] becomes D.
                    if (objectType == DistributedPortGroupImpl.ClassInfo.TypeName)
                    {
                        // Extract the information needed for portgroup mapping to associated switch.
                        var dvpProps = MoGetterHelper.ExtractProperties(oc.PropSet);
                        if (!dvpProps.ContainsKey("config.distributedVirtualSwitch"))
                        {
                            continue;
                        }

                        var dvsMoref = (ManagedObjectReference)dvpProps["config.distributedVirtualSwitch"];
                        var dvoMorefString = oc.Obj.ToString();

                        if (!networkByDatacenterUid.ContainsKey(dvoMorefString))
                        {
                            continue;
                        }

                        uniqueDVSContent[dvsMoref.ToString()] = networkByDatacenterUid[dvoMorefString];
                        continue;
                    }

                    // Any object that is neither the distributed switch type nor a subclass view
                    // of DistributedVirtualSwitch is ignored.
                    if (objectType != DistributedSwitchImpl.ClassInfo.TypeName &&
                        !managedTypeSpecifiedType.IsSubclassOf(typeof(DistributedVirtualSwitch)))
                    {
                        continue;
                    }

                    // If SetViewData fails, the failure is converted to a server exception and
                    // thrown, which ends the whole enumeration.
                    var currentDVSObj = new DistributedVirtualSwitch(vimClient, oc.Obj);
                    try
                    {
                        ((ViewBase) currentDVSObj).SetViewData(oc, null);
                    }
                    catch (Exception e)
                    {
                        throw _client.ErrorService.ConvertRawServerException(
                            "Client20_VirtualNetworkService_GetDVS_ViError", e);
                    }
                    if (uniqueDVSList.ContainsKey(currentDVSObj.Config.Uuid))
                    {
                        // If returned set of objects has repeating DistributedVirtualSwitch objects we should return only one object.
                        continue;
                    }

                    // MaxMtu is read only when the config is the EvteToDVSConfigInfo subtype. For
                    // other configs it stays null.
                    int? dvpMaxMtu = null;
                    if (currentDVSObj.Config is EvteToDVSConfigInfo)
                    {
                        dvpMaxMtu = ((EvteToDVSConfigInfo) (currentDVSObj.Config)).MaxMtu;
                    }
 
                    // The datacenter uid stays null when none of this switch's port groups were
                    // mapped earlier in the stream.
                    string datacenterUid = null;
                    if (uniqueDVSContent.ContainsKey(((ViewBase) currentDVSObj).MoRef.ToString()))
                    {
                        datacenterUid = uniqueDVSContent[((ViewBase) currentDVSObj).MoRef.ToString()];
                    }

                    // The switch name is passed through MoServiceImpl.DecodeViName before the
                    // switch is built. The view object is kept on the result.
                    var dvs = new DistributedSwitchImpl(
                        _client,
                        ((ViewBase) currentDVSObj).MoRef.ToString(),
                        currentDVSObj.Config.Uuid,
                        MoServiceImpl.DecodeViName(currentDVSObj.Config.Name),
                        currentDVSObj.Config.Description,
                        dvpMaxMtu,
                        currentDVSObj.Config.NumPorts,
                        datacenterUid,
                        currentDVSObj);

                    // Entries are stored under dvs.Key, so a switch whose Key was already yielded
                    // is skipped here.
                    if (uniqueDVSList.ContainsKey(dvs.Key))
                    {
                        continue;
                    }

                    uniqueDVSList[dvs.Key] = dvs;
                    yield return dvs;
                }
            }
        }

        /// <summary>
        /// Resolves each id separately through the single-id overload and yields the results in
        /// input order. A null idList throws when enumeration starts.
        /// </summary>
        public IEnumerable<DistributedSwitchInterop> GetDistributedSwitchById(string[] idList)
        {
            foreach (var id in idList)
            {
                yield return this.GetDistributedSwitchById(id);
            }
        }

        #endregion
    }
}

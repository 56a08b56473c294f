/*
 * Applies edits to vApp network settings and returns tasks that track the resulting server
 * updates. The public batch methods walk a list of networks, skip null entries, and call a private
 * per-network update. A CIException from one network is handed to the error service and the batch
 * moves on. Each per-network update reads the vApp's network config section, finds this network's
 * entry, changes only the fields the caller supplied, and submits the whole section with
 * UpdateServerData_Task. Each server task is wrapped in a client-side task whose completion
 * callback reads the network again. The batch methods are iterators, so no update is sent until
 * the result is enumerated.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    using System.Collections.Generic;
    using System.Net;
    using Cloud.Impl.V1.Exceptions;
    using Cloud.Impl.V1.Tasks;
    using Cloud.Interop.V1;
    using Cloud.Interop.V1.Service;
    using Cloud.Types.V1;
    using Cloud.Types.V1.Exceptions;
    using Cloud.Util10;
    using Cloud.Views;
    using Resources;
    using Sdk.Interop.V1;
    using Sdk.Interop.V1.Task;
    using Sdk.Util10;
    using Sdk.Util10.Task;
    using Views = Cloud.Views;
    using CommonUtil = Cloud.Util10.CommonUtil;

    internal partial class VAppNetworkUpdateHelper
    {
        /// <summary>
        /// Supplies the network service used to read networks again after an update, and the
        /// connection id attached to every exception raised here.
        /// </summary>
        private readonly CIClientImpl _client;

        public VAppNetworkUpdateHelper(CIClientImpl client)
        {
            _client = client;
        }

        /// <summary>
        /// Lazy iterator: a null list yields nothing, and a network whose update returns a null
        /// task yields nothing. A null description, dnsSuffix, name or staticIpPool leaves that
        /// field unchanged. The DNS arguments work differently (see the per-network overload).
        /// </summary>
        public IEnumerable<TaskInterop> UpdateVAppNetworkBasicSettings(IList<CIVAppNetworkInterop> networkList,
            string description, string dnsSuffix, string name, IPAddress primaryDns, IPAddress secondaryDns,
            IPRangeList staticIpPool)
        {
            if (networkList != null)
            {
                foreach (var network in networkList)
                {
                    if (network == null)
                    {
                        continue;
                    }

                    CITaskInterop task;
                    try
                    {
                        task = UpdateVAppNetworkBasicSettings(network, description, dnsSuffix, name, primaryDns, secondaryDns, staticIpPool);
                    }
                    catch (CIException e)
                    {
                        // The error is reported rather than rethrown, so one failing network does
                        // not stop the others in the batch.
                        CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                        continue;
                    }

                    if (task != null)
                    {
                        yield return CreateWrapperTask(network, task, name);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the callback that returns the updated network once the server task completes. By
        /// default it searches the parent vApp by the new name, because a rename means the old name
        /// no longer matches. Both lookups take the first network returned.
        /// </summary>
        private TaskInterop CreateWrapperTask(CIVAppNetworkInterop network, CITaskInterop task, string name)
        {
            TaskCompletedCallback getUpdatedObject =
                (parentTask, state) =>
                {
                    // The interop is cast to the concrete CIVAppNetwork to reach its owning vApp,
                    // so the lookup is scoped to that single vApp.
                    var vApps = new CIVAppInterop[] {MoHelper.ConvertToVersion<CIVAppInterop>(((CIVAppNetwork)network).VApp)};
                    var networks =
                        new List<CIVAppNetworkInterop> (_client.VAppNetworkService.GetVAppNetwork(vApps, new[] {name}, (CIVAppNetworkConnectionType[])null));
                    return networks[0];
                };

            // With no rename the network's id is still valid, so the simpler lookup by id replaces
            // the name-based one.
            if (name == null)
            {
                getUpdatedObject = (parentTask, state) =>
                    {
                        var networks = new List<CIVAppNetworkInterop>(_client.VAppNetworkService.GetVAppNetwork(new[] {network.Id}));
                        return networks[0];
                    };
            }

            return ClientSideTaskImpl.Run(Strings.CloudImpl_VAppNetworkUpdateHelper_UpdateVAppNetworkTaskName, task, null, getUpdatedObject);
        }

        /// <summary>
        /// Same lazy, skip-and-report pattern as the basic-settings batch, except for connection
        /// mismatches. It passes a null name to the wrapper, so the refreshed network is found by
        /// id.
        /// </summary>
        public IEnumerable<TaskInterop> UpdateVAppNetworkUplinkSettings(
            IList<CIVAppNetworkInterop> networkList, bool? fenced, bool? firewallEnabled, bool? natEnabled,
            OrgNetworkInterop parentNetwork)
        {
            if (networkList == null)
            {
                yield break;
            }

            foreach (var network in networkList)
            {
                if (network == null)
                {
                    continue;
                }

                CITaskInterop task;
                try
                {
                    task = UpdateVAppNetworkUplinkSettings(network, fenced,
                        firewallEnabled, natEnabled, parentNetwork);
                }
                catch (ConnectionMismatchException)
                {
                    throw;
                }
                catch (CIException e)
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
                    continue;
                }

                if (task != null)
                {
                    yield return CreateWrapperTask(network, task, null);
                }
            }
        }

        /// <summary>
        /// Edits the located configuration entry in place and then submits the entire section, so
        /// entries for the vApp's other networks are sent back as they were read.
        /// </summary>
        private CITaskInterop UpdateVAppNetworkBasicSettings(CIVAppNetworkInterop network,
            string description, string dnsSuffix, string name, IPAddress primaryDns, IPAddress secondaryDns,
            IPRangeList staticIpPool)
        {
            CITaskInterop task;

            var viewHelper = new VAppNetworkViewHelper(_client);
            var section = viewHelper.GetVAppNetworkConfigSection(network);
            var vAppNetworkConfiguration = viewHelper.LocateVAppNetworkConfigurationForNetwork(section, network);

            if (description != null)
            {
                vAppNetworkConfiguration.Description = description;
            }

            if (name != null)
            {
                vAppNetworkConfiguration.NetworkName = name;
            }

            var configurationView = vAppNetworkConfiguration.Configuration;
            // Creates the IP scope when it is missing, so the DNS and IP-pool assignments below
            // always have an object to write to.
            if (configurationView.IpScope == null)
            {
                configurationView.IpScope = new IpScope();
            }

            if (dnsSuffix != null)
            {
                configurationView.IpScope.DnsSuffix = dnsSuffix;
            }

            // IPAddress.None, compared by reference, means "leave unchanged". A null address is
            // not skipped: IpAddressToViewString turns it into null, which clears Dns1.
            if (!ReferenceEquals(primaryDns, IPAddress.None))
            {
                configurationView.IpScope.Dns1 = IpAddressToViewString(primaryDns);
            }

            if (!ReferenceEquals(secondaryDns, IPAddress.None))
            {
                configurationView.IpScope.Dns2 = IpAddressToViewString(secondaryDns);
            }

            if (staticIpPool != null)
            {
                configurationView.IpScope.IpRanges = VAppNetworkServiceImpl.ConvertIpRangeListToView(staticIpPool);
            }

            try
            {
                // Creating the server task goes through InsistExecuteTask. Any exception it lets
                // through is converted with this method's resource key and the client's connection
                // id.
                task = CommonUtil.InsistExecuteTask(
                    delegate
                    {
                        return CiTaskServiceProviderImpl.CreateTaskByView(section.UpdateServerData_Task(), _client);
                    });
            }
            catch (System.Exception e)
            {
                throw ExceptionUtil.ConvertException(e,
                    "CloudImpl_VAppNetworkUpdateHelper_UpdateVAppNetworkBasicSettings_CIError", _client.ConnectionId);
            }

            return task;
        }

        /// <summary>
        /// Returns without changes when the entry has no Configuration. Otherwise it makes sure
        /// Features is at least an empty array, so it can be copied into a list. Firewall and NAT
        /// can only be set when parentNetwork is not null; a null parent raises
        /// FeatureUnavailableExceptionImpl.
        /// </summary>
        private void SetNetworkFeatures(CIVAppNetworkInterop network, bool? firewallEnabled,
            bool? natEnabled, OrgNetworkInterop parentNetwork,
            VAppNetworkConfiguration vAppNetworkConfiguration)
        {
            if (vAppNetworkConfiguration.Configuration == null)
            {
                return;
            }

            if (vAppNetworkConfiguration.Configuration.Features == null)
            {
                vAppNetworkConfiguration.Configuration.Features = new NetworkService[0];
            }

            if (firewallEnabled != null)
            {
                if (parentNetwork == null)
                {
                    throw new FeatureUnavailableExceptionImpl(
                        "Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_FirewallUnavailableWhenIsolated",
                        string.Format(Strings.Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_FirewallUnavailable,
                            network.Name,
                            Strings.Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_FeatureUnavaiableWhenIsolated),
                        network,
                        _client.ConnectionId
                        );
                }

                // If no firewall service is present, the features array is rebuilt with a new one
                // appended. Otherwise only the existing service's IsEnabled flag is changed, so
                // its other settings are kept.
                FirewallService firewallConfiguration = GetFeature<FirewallService>(vAppNetworkConfiguration);
                if (firewallConfiguration == null)
                {
                    var features = new List<NetworkService>(vAppNetworkConfiguration.Configuration.Features);
                    features.Add(VAppNetworkCreationHelper.CreateFirewallConfigurationView(firewallEnabled.Value));
                    vAppNetworkConfiguration.Configuration.Features = features.ToArray();
                }
                else
                {
                    firewallConfiguration.IsEnabled = firewallEnabled.Value;
                }
            }

            if (natEnabled != null)
            {
                if (parentNetwork == null)
                {
                    throw new FeatureUnavailableExceptionImpl(
                        "Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_NatUnavailableWhenIsolated",
                       string.Format(Strings.Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_NatUnavailable,
                       network.Name,
                       Strings.Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_FeatureUnavaiableWhenIsolated),
                       network,
                       _client.ConnectionId
                       );
                }

                // NAT follows the same rule as the firewall: append a new NAT service when none
                // exists, otherwise toggle the existing one.
                NatService natConfiguration = GetFeature<NatService>(vAppNetworkConfiguration);
                if (natConfiguration == null)
                {
                    var features = new List<NetworkService>(vAppNetworkConfiguration.Configuration.Features);
                    features.Add(VAppNetworkCreationHelper.CreateNatConfigurationView(natEnabled.Value));
                    vAppNetworkConfiguration.Configuration.Features = features.ToArray();
                }
                else
                {
                    natConfiguration.IsEnabled = natEnabled.Value;
                }
            }
        }

        /// <summary>
        /// parentNetwork has three meanings: OrgNetworkImpl.NULL, compared by reference, leaves the
        /// parent unchanged; null detaches the network and makes it isolated; any other value
        /// attaches it with NAT routing. The connection check runs only when a parent is actually
        /// supplied.
        /// </summary>
        private CITaskInterop UpdateVAppNetworkUplinkSettings(CIVAppNetworkInterop network, bool? fenced,
            bool? firewallEnabled, bool? natEnabled, OrgNetworkInterop parentNetwork)
        {
            CITaskInterop task;
            if (!ReferenceEquals(parentNetwork, OrgNetworkImpl.NULL))
            {
                VAppNetworkServiceImpl
                    .TryVerifySameConnection(network, parentNetwork, "Network", "ParentOrgNetwork");
            }

            var viewHelper = new VAppNetworkViewHelper(_client);
            var section = viewHelper.GetVAppNetworkConfigSection(network);
            var vAppNetworkConfiguration = viewHelper.LocateVAppNetworkConfigurationForNetwork(section, network);

            // Fencing is allowed only for a network whose IP scope is inherited. true maps to
            // "natRouted" and false to "bridged".
            if (fenced != null)
            {
                if (!vAppNetworkConfiguration.Configuration.IpScope.IsInherited)
                {
                    throw new FeatureUnavailableExceptionImpl(
                        "Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_FencedUnavailableWhenRouted",
                        string.Format(Strings.Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_FencedUnavailableWhenRouted,
                            "Fenced"),
                        network,
                        _client.ConnectionId
                        );
                }

                vAppNetworkConfiguration.Configuration.FenceMode = fenced.Value ? "natRouted" : "bridged";
            }

            // Runs before the parent step with the same parentNetwork. A firewall or NAT request
            // together with a null parent therefore fails here, before "isolated" is set.
            SetNetworkFeatures(network, firewallEnabled, natEnabled, parentNetwork, vAppNetworkConfiguration);

            // This step runs after the fencing step, so its FenceMode overrides the one set there.
            // For example, fenced=true with parentNetwork=null first needs IsInherited to be true
            // for fencing, then hits the IsInherited check here and throws InvalidArgument.
            if (!ReferenceEquals(parentNetwork, OrgNetworkImpl.NULL))
            {
                if (vAppNetworkConfiguration.Configuration.IpScope.IsInherited)
                {
                    throw new InvalidArgument(
                        "Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_CannotControlParentNetworkOfDirectNetwork",
                        string.Format(Strings.Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkUplinkSettings_CannotControlParentNetworkOfDirectNetwork,
                            network.Name),
                        "ParentOrgNetwork",
                        null,
                        _client.ConnectionId
                        );
                }

                // Setting a parent forces "natRouted" and stores only the parent's Href as the
                // reference. A null parent sets "isolated" and clears the reference.
                if (parentNetwork != null)
                {
                    vAppNetworkConfiguration.Configuration.FenceMode = "natRouted";
                    vAppNetworkConfiguration.Configuration.ParentNetwork = new Reference(parentNetwork.Href);
                }
                else
                {
                    vAppNetworkConfiguration.Configuration.FenceMode = "isolated";
                    vAppNetworkConfiguration.Configuration.ParentNetwork = null;
                }
            }

            try
            {
                task = CommonUtil.InsistExecuteTask(
                    delegate
                    {
                        return CiTaskServiceProviderImpl.CreateTaskByView(section.UpdateServerData_Task(), _client);
                    });
            }
            catch (System.Exception e)
            {
                throw ExceptionUtil.ConvertException(e,
                    "CloudImpl_VAppNetworkUpdateHelper_UpdateVAppNetworkUplinkSettings_CIError", _client.ConnectionId);
            }

            return task;
        }

        /// <summary>
        /// Passes null through unchanged, which is how a null DNS argument ends up clearing the
        /// stored value.
        /// </summary>
        private string IpAddressToViewString(IPAddress ipAddress)
        {
            if (ipAddress == null)
            {
                return null;
            }

            return ipAddress.ToString();
        }
    }
}

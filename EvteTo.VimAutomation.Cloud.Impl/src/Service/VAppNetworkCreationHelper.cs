/*
 * Adds a network to a vApp by editing its network configuration section and sending the whole
 * section back to the server. Both public creators fetch the section, append an empty
 * configuration under a name that must not already exist, fill in either a bridged (direct) or a
 * natRouted/isolated (routed) setup, and hand the section to one shared submit step. That step
 * starts the server update and wraps it in a client-side task. When the task completes, the task
 * looks the new network up by vApp and name and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Impl.V1.Tasks;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Util10.Task;
using CIEntityNotFoundException = EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions.CIEntityNotFoundException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   internal class VAppNetworkCreationHelper
   {
      /// <summary>
      /// Supplies the view client for reading the section, the connection id for converted errors,
      /// and the network service for the lookup after creation.
      /// </summary>
      private readonly CIClientImpl _client;

      public VAppNetworkCreationHelper(CIClientImpl client)
      {
         _client = client;
      }

      public TaskInterop CreateDirectCiVAppNetwork(CIVAppInterop vapp, OrgNetworkInterop parentNetwork)
      {
         VAppNetworkServiceImpl.TryVerifySameConnection(vapp, parentNetwork, "VApp", "ParentOrgNetwork");

         var vappView = new VApp(vapp.Href, _client.ConnectivityService.ViewClient);
         NetworkConfigSection section;

         try
         {
            // Any failure while reading the section is rethrown as a converted exception tagged
            // with this method's message key and the connection id.
            section = vappView.GetNetworkConfigSection();
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkCreationHelper_CreateDirectCiVAppNetwork_GetNetworkConfigSectionCIError", _client.ConnectionId);
         }

         // The new entry takes the parent org network's name, so a vApp that already has a network
         // with that name gets a duplicate-name exception.
         VAppNetworkConfiguration configuration = InsertNewVAppNetworkConfiguration(section, parentNetwork.Name);

         configuration.NetworkName = parentNetwork.Name;

         NetworkConfiguration networkConfiguration = configuration.Configuration;

         // With IsInherited true, the netmask and gateway are copied from the parent network
         // rather than chosen by the caller.
         networkConfiguration.IpScope = new IpScope
         {
            IsInherited = true,
            Netmask = parentNetwork.Netmask,
            Gateway = parentNetwork.Gateway.ToString()
         };
         networkConfiguration.FenceMode = "bridged";
         networkConfiguration.ParentNetwork = new Reference(parentNetwork.Href);

         // The entire section, including the existing entries and the appended one, is what gets
         // submitted.
         return ExecuteCreationOperationOnServer(vapp, configuration.NetworkName, section);
      }

      public TaskInterop CreateRoutedCiVAppNetwork(
         string description, 
         bool firewallEnabled,
         string dnsSuffix,
         IPAddress gateway,
         string name, 
         IPAddress netmask,
         OrgNetworkInterop parentNetwork, 
         IPAddress primaryDns, 
         IPAddress secondaryDns,
         IPRangeList staticIpPool,
         CIVAppInterop vapp)
      {
         VAppNetworkServiceImpl.TryVerifySameConnection(vapp, parentNetwork, "VApp", "ParentOrgNetwork");

         var vappView = new VApp(vapp.Href, _client.ConnectivityService.ViewClient);
         NetworkConfigSection section;

         try
         {
            section = vappView.GetNetworkConfigSection();
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkCreationHelper_CreateRoutedCiVAppNetwork_GetNetworkConfigSectionCIError", _client.ConnectionId);
         }

         VAppNetworkConfiguration configuration = InsertNewVAppNetworkConfiguration(section, name);

         configuration.NetworkName = name;
         configuration.Description = description;
         
         NetworkConfiguration networkConfiguration = configuration.Configuration;

         // IpRanges starts empty and is replaced only when a static pool is given.
         networkConfiguration.IpScope = new IpScope
         {
            IsInherited = false, 
            IpRanges = new IpRanges(), 
            DnsSuffix = dnsSuffix
         };
         // Each null address leaves its field unset in the scope instead of writing an empty
         // value.
         if (gateway != null) networkConfiguration.IpScope.Gateway = gateway.ToString();
         if (netmask != null) networkConfiguration.IpScope.Netmask = netmask.ToString();
         if (primaryDns != null) networkConfiguration.IpScope.Dns1 = primaryDns.ToString();
         if (secondaryDns != null) networkConfiguration.IpScope.Dns2 = secondaryDns.ToString();
         
         if (staticIpPool != null)
         {
            networkConfiguration.IpScope.IpRanges = VAppNetworkServiceImpl.ConvertIpRangeListToView(staticIpPool);
         }

         if (parentNetwork != null)
         {
            networkConfiguration.ParentNetwork = new Reference(parentNetwork.Href);
         }

         // With a parent network the new network is natRouted behind it; without one it is
         // isolated. For example, a null parentNetwork leaves ParentNetwork unset and gives
         // "isolated".
         networkConfiguration.FenceMode = parentNetwork != null ? "natRouted" : "isolated";
         // Both a firewall and a NAT service are always attached, and NAT is always enabled; only
         // the firewall follows the caller's flag.
         networkConfiguration.Features = CreateFeatureListView(firewallEnabled).ToArray();

         return ExecuteCreationOperationOnServer(vapp, configuration.NetworkName, section);
      }

      private TaskInterop ExecuteCreationOperationOnServer(CIVAppInterop vapp, string networkName, NetworkConfigSection section)
      {
         TaskInterop cloudTask;
         try
         {
            // Starting the update and wrapping it as a cloud task share one catch, so either
            // failure surfaces as the same converted exception.
            Task task = section.UpdateServerData_Task();
            cloudTask = CiTaskServiceProviderImpl.CreateTaskByView(task, _client);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, "CloudImpl_VAppNetworkCreationHelper_ExecuteCreationOperationOnServer_CIError", _client.ConnectionId);
         }

         // The returned task completes only after the server task completes and the callback has
         // run. Its result is the network the callback finds, not the section.
         return ClientSideTaskImpl.Run(
            Strings.CloudImpl_VAppNetworkCreationHelper_CreateVAppNetworkTaskName,
            cloudTask,
            null,
            new TaskCompletedCallback((clientSideTask, state) =>
            {
                var vappNetworkService = _client.VAppNetworkService;

                // The lookup filters by this vApp and the name recorded before submission. If more
                // than one network matches, the first in the returned order wins.
                var vAppNetworkList = new List<CIVAppNetworkInterop>(vappNetworkService.GetVAppNetwork(new[] { vapp }, new[] { networkName }, null));
                // An update that succeeds without a matching network being readable afterwards is
                // reported as not found instead of returning null.
                if (vAppNetworkList.Count == 0)
                {
                    throw new CIEntityNotFoundException(
                        "CloudImpl_VAppNetworkCreationHelper_NewlyCreatedObjectNotFound", 
                        Strings.CloudImpl_VAppNetworkCreationHelper_NewlyCreatedObjectNotFound);
                }

                return vAppNetworkList[0];
            }));
      }

      private static List<NetworkService> CreateFeatureListView(bool firewallEnabled)
      {
         // The list always holds exactly two services, firewall first and then NAT.
         return new List<NetworkService>(2) { CreateFirewallConfigurationView(firewallEnabled), CreateNatConfigurationView(true) };
      }

      internal static FirewallService CreateFirewallConfigurationView(bool firewallEnabled)
      {
         // When enabled, traffic is dropped by default and a single rule allows all outgoing
         // traffic from any source to any destination.
         if (firewallEnabled)
         {
            return new FirewallService()
            {
               IsEnabled = true,
               DefaultAction = "drop",
               FirewallRule = new[]
                     {
                        new FirewallRule
                        {
                           Description = "Allow all outgoing traffic",
                           Policy = "allow",
                           Protocols = new FirewallRuleTypeProtocols { Any = true },
                           Port = -1,
                           DestinationIp = "Any",
                           SourcePort = -1,
                           SourceIp = "Any",
                           Direction = "out",
                        }
                     }
            };
         }
         else
         {
            // When disabled, no default action and no rules are set.
            return new FirewallService { IsEnabled = false };
         }
      }

      internal static NatService CreateNatConfigurationView(bool natEnabled)
      {
         // The enabled flag is the only varying field, and the only caller in this class passes
         // true.
         return new NatService()
         {
            IsEnabled = natEnabled,
            NatType = "ipTranslation",
            Policy = "allowTraffic"
         };
      }

      private static VAppNetworkConfiguration InsertNewVAppNetworkConfiguration(NetworkConfigSection section, string newNetworkName)
      {
         // A null list is treated as empty, so the duplicate check and the resize below work on a
         // vApp with no networks.
         if (section.NetworkConfig == null)
         {
            section.NetworkConfig = new VAppNetworkConfiguration[0];
         }

         // Verify the network does not exist
         foreach (VAppNetworkConfiguration networkConfig in section.NetworkConfig)
         {
            // String == is an ordinal, case-sensitive comparison, so "Net1" and "net1" are not
            // treated as duplicates here.
            if (networkConfig.NetworkName == newNetworkName)
            {
               throw new DuplicateNameException(
                  "CloudImpl_VAppNetworkCreationHelper_CreateFirewallConfigurationView_NameAlreadyExists",
                  newNetworkName,
                  typeof(CIVAppNetwork).Name,
                  null);
            }
         }

         // Add a new NetworkConfig
         VAppNetworkConfiguration[] networkConfigs = section.NetworkConfig;
         // Array.Resize allocates a new array, so it must be stored back into the section. For
         // example, two existing entries give length 3, and the new entry goes at index 2.
         Array.Resize(ref networkConfigs, networkConfigs.Length + 1);
         section.NetworkConfig = networkConfigs;
         section.NetworkConfig[section.NetworkConfig.Length - 1] = new VAppNetworkConfiguration
         {
            Configuration = new NetworkConfiguration()
         };

         // Callers fill in the returned element in place. Because it is the same object held in
         // the section, their changes are what gets submitted.
         return section.NetworkConfig[section.NetworkConfig.Length - 1];
      }
   }
}

/*
 * Reads a vApp's network configuration section through the view client and finds the entry that
 * matches a given vApp network by name. Before returning a match, it checks that the caller's
 * network object still agrees with the server's copy. The check covers the parent org network id,
 * the DNS servers, the gateway, the netmask and the static IP ranges. A mismatch raises a stale
 * object exception, and if no name matches, a not-found exception is raised. IP strings that
 * cannot be parsed are reported as non-terminating errors and treated as null.
 */
using System;
using System.Net;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using CIVAppNetworkInterop = EvteTo.VimAutomation.Cloud.Interop.V1.CIVAppNetworkInterop;
using CIVAppNetworkView = EvteTo.VimAutomation.Cloud.Types.V1.CIVAppNetwork;
using IPRangeList = EvteTo.VimAutomation.Cloud.Types.V1.IPRangeList;
using VAppNetworkConfiguration = EvteTo.VimAutomation.Cloud.Views.VAppNetworkConfiguration;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   internal class VAppNetworkViewHelper
   {
      private CIClientImpl Client { get; set; }

      public VAppNetworkViewHelper(CIClientImpl client)
      {
         Client = client;
      }

      public NetworkConfigSection GetVAppNetworkConfigSection(CIVAppNetworkInterop vAppNetwork)
      {
         var vapp =
            new VApp(vAppNetwork.VApp.Href, Client.ConnectivityService.ViewClient);

         try
         {
            // Get the network config
            return vapp.GetNetworkConfigSection();
         }
         catch (Exception e)
         {
            // Any exception from the fetch is rethrown as the converted exception, which carries
            // this client's connection id.
            throw ExceptionUtil.ConvertException(e, "CloudImpl_VAppNetworkViewHelper_GetVAppNetworkConfigSection_GetNetworkConfigSectionCIError",
               Client.ConnectionId);
         }
      }

      public VAppNetworkConfiguration LocateVAppNetworkConfigurationForNetwork(NetworkConfigSection section,
         CIVAppNetworkInterop network)
      {
         // The index method throws instead of returning -1, so the index used here is always a
         // valid position in NetworkConfig.
         return section.NetworkConfig[LocateVAppNetworkConfigurationIndexForNetwork(section, network)];
      }

      public int LocateVAppNetworkConfigurationIndexForNetwork(NetworkConfigSection section,
         CIVAppNetworkInterop network)
      {
         // The value -1 means not found. It stays -1 when NetworkConfig is null or when no entry's
         // name matches, and either case leads to the not-found exception below.
         int result = -1;

         if (section.NetworkConfig != null)
         {
            for (int i = 0; i < section.NetworkConfig.Length; ++i)
            {
               // Only the first entry with a matching name is examined. If that entry's settings
               // differ, a stale exception is thrown rather than checking later entries.
               if (section.NetworkConfig[i].NetworkName == network.Name)
               {
                  if (NetworkConfigurationsDiffer(network, section.NetworkConfig[i]))
                  {
                     throw new StaleObjectExceptionImpl("Cloud_VAppNetworkServiceImpl_LocateVAppNetworkConfigurationForNetwork_StaleNetworkObject",
                        network, Client.ConnectionId);
                  }

                  result = i;
                  break;
               }
            }
         }

         if (result == -1)
         {
            throw new VAppNetworkNotFoundException("Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkBasicSettings_VAppNetworkNotFound",
               string.Format(Resources.Strings.Cloud_VAppNetworkServiceImpl_UpdateVAppNetworkBasicSettings_VAppNetworkNotFound, network.Name), network,
               Client.ConnectionId);
         }

         return result;
      }

      private bool NetworkConfigurationsDiffer(CIVAppNetworkInterop network, VAppNetworkConfiguration configuration)
      {
         // The server's parent network href is reduced to an id so it can be compared with the id
         // held by the caller's object. A missing parent on either side gives null, so two missing
         // parents compare as equal.
         var vappNetworkParentOrgNetworkHref = configuration.Configuration.ParentNetwork == null
            ? null
            : IdUtil.GetIdFromUrl(configuration.Configuration.ParentNetwork.Href,
               CIVAppNetworkImpl.ApiTypeInfo.IdTypeName);

         var cmdletParentOrgNetworkHref = network.ParentOrgNetwork == null
            ? null
            : network.ParentOrgNetwork.Id;

         // Addresses are parsed before comparison so that different text forms of one address
         // compare equal. An empty or unparseable string becomes null, which equals a null
         // property on the network object.
         if (vappNetworkParentOrgNetworkHref != cmdletParentOrgNetworkHref ||
             !Equals(ParseIpAddress(configuration.Configuration.IpScope.Dns1), network.PrimaryDns) ||
             !Equals(ParseIpAddress(configuration.Configuration.IpScope.Dns2), network.SecondaryDns) ||
             !Equals(ParseIpAddress(configuration.Configuration.IpScope.Gateway), network.Gateway) ||
             !Equals(ParseIpAddress(configuration.Configuration.IpScope.Netmask), network.Netmask))
         {
            return true;
         }

         var networkConfiguration = configuration.Configuration.IpScope.IpRanges == null
            ? null
            : configuration.Configuration.IpScope.IpRanges.IpRange;
         // StaticIPPool is read through the CIVAppNetwork type, so this cast throws
         // InvalidCastException if the object is not of that type.
         return IpRangesDiffer(networkConfiguration, ((CIVAppNetworkView)network).StaticIPPool);
      }

      private bool IpRangesDiffer(IpRange[] ipRangeListView, IPRangeList ipRangeListCmdlet)
      {
         if (ipRangeListView != null && ipRangeListCmdlet != null)
         {
            // Ranges are compared by position, so the same ranges in a different order count as
            // different. For example, [a-b, c-d] against [c-d, a-b] differs at index 0, and the
            // method returns true.
            if (ipRangeListView.Length != ipRangeListCmdlet.Count)
            {
               return true;
            }

            bool foundDifferntEntry = false;
            for (int j = 0; j < ipRangeListView.Length; j++)
            {
               // The view's address text must exactly match IPAddress.ToString() of the caller's
               // range ends.
               if (ipRangeListView[j].StartAddress != ipRangeListCmdlet[j].FirstAddress.ToString() ||
                   ipRangeListView[j].EndAddress != ipRangeListCmdlet[j].LastAddress.ToString())
               {
                  foundDifferntEntry = true;
                  break;
               }
            }
            return foundDifferntEntry;
         }

         // When at least one side is null, the lists differ only if a non-null side has entries.
         // Null against empty returns false, while null against one range returns true.
         return (ipRangeListView != null && ipRangeListView.Length > 0) || (ipRangeListCmdlet != null && ipRangeListCmdlet.Count > 0);
      }

      private IPAddress ParseIpAddress(string str)
      {
         IPAddress addr = null;
         if (!string.IsNullOrEmpty(str))
         {
            try
            {
               addr = IPAddress.Parse(str);
            }
            catch (FormatException exception)
            {
               // A parse failure is reported to the error service as non-terminating, and null is
               // returned, so the comparison continues instead of aborting.
               CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  new VimException(null, ErrorCategory.InvalidData, exception.Message,
                     VimExceptionSeverity.NonTerminating, str, exception, null, null));
            }
         }
         return addr;
      }
   }
}

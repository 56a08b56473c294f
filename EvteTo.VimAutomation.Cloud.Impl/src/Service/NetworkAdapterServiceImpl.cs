/*
 * Reads and edits VM network adapters by working on each VM's NetworkConnectionSection. Adapters
 * are listed either per VM (the VMs from VMService.GetCloudVM when the list is null or empty) or
 * per vApp network, where connections are matched by network name; both paths turn each connection
 * into an adapter through GetNetworkAdapterByNetworkConnection. Editing fetches the section fresh,
 * changes the connection whose index matches the adapter in place, sends it back with
 * UpdateServerData, then reads the adapters again and returns the one with that index. The name
 * "none" marks a connection attached to no network, both when reading and when writing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Cloud.Util10;
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
    internal class NetworkAdapterServiceImpl : BaseServiceImpl, NetworkAdapterService
    {
        /// <summary>
        /// Network name that marks a detached connection; compared case-insensitively when reading,
        /// and written as is when a network is cleared.
        /// </summary>
        private const string DisconnectedNetworkName = "none";

        public NetworkAdapterServiceImpl(CIClientImpl client)
            : base(client)
        {
        }

        /// <summary>
        /// Lazily yields the adapters of every given VM, one VM at a time; nothing is fetched until
        /// the sequence is enumerated. A null isPrimaryFilter keeps all adapters, true keeps only
        /// primary ones, and false keeps only non-primary ones.
        /// </summary>
        public IEnumerable<CINetworkAdapterInterop> GetNetworkAdapter(List<CIVMInterop> vms = null, bool? isPrimaryFilter = null)
        {
            // Walk through
            // Multiple VM-s
            // Multiple networks per VM
            // Multiple network adapters per VM
            IEnumerable<CIVMInterop> parentVms = CommonUtil.IsEmpty(vms) ? Client.VMService.GetCloudVM() : vms;
            foreach (CIVMInterop vm in parentVms)
            {
                IEnumerable<CINetworkAdapterInterop> resultForVm = GetNetworkAdapter(vm, isPrimaryFilter);
                // Each VM's sequence is wrapped on its own before being drained, so the wrapper's
                // handling applies separately to every VM's results.
                resultForVm = new ErrorHandledStream<CINetworkAdapterInterop>(resultForVm);
                foreach (CINetworkAdapterInterop networkAdapter in resultForVm)
                {
                    yield return networkAdapter;
                }
            }
        }

        /// <summary>
        /// Builds a Vm view from the VM's Href and reads its NetworkConnectionSection from the
        /// server, then yields one adapter per connection that passes the filter. A connection
        /// whose conversion throws VimException is passed to the ErrorService and skipped, so the
        /// remaining connections are still yielded.
        /// </summary>
        internal IEnumerable<CINetworkAdapterInterop> GetNetworkAdapter(CIVMInterop vm, bool? isPrimaryFilter = null)
        {
            // Retrieve VM's NetworkConnectionSection
            CloudClient viewClient = Client.ConnectivityService.ViewClient;
            Vm vmView = new Vm(vm.Href, viewClient);
            NetworkConnectionSection networkConnectionSection = vmView.GetNetworkConnectionSection();

            // A VM without connections yields an empty sequence.
            if(CommonUtil.IsEmpty(networkConnectionSection.NetworkConnection))
            {
                yield break;
            }

            // Walk through the NetworkConnections
            foreach (NetworkConnection networkConnection in networkConnectionSection.NetworkConnection)
            {
                // An adapter is primary when its index equals the section's
                // PrimaryNetworkConnectionIndex; with connections 0 and 1 and primary index 1,
                // only connection 1 is primary.
                bool isPrimaryNetwork = (networkConnection.NetworkConnectionIndex == networkConnectionSection.PrimaryNetworkConnectionIndex);

                // Filter
                if (isPrimaryFilter != null)
                {
                    // The nullable filter already has a value here, so this is a plain comparison
                    // of two booleans.
                    if (isPrimaryNetwork != isPrimaryFilter)
                    {
                        continue;
                    }
                }

                
                CINetworkAdapterInterop resultNetworkAdapter;
                // C# forbids yield return inside a try block that has a catch clause, so the
                // adapter is stored first and yielded after the try.
                try
                {
                    resultNetworkAdapter = GetNetworkAdapterByNetworkConnection(vm, isPrimaryNetwork, networkConnection);
                }
                catch (VimException exception)
                {
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(exception);
                    continue;
                }
                
                yield return resultNetworkAdapter;
            }
        }

        /// <summary>
        /// Maps one connection to an adapter. A missing or unconvertible allocation mode falls back
        /// to Set, and the attached vApp network is looked up only when the VM has a vApp and the
        /// connection is not named "none"; otherwise it stays null.
        /// </summary>
        internal CINetworkAdapterInterop GetNetworkAdapterByNetworkConnection(CIVM vm, bool isPrimaryNetwork, NetworkConnection networkConnection)
        {
            IPAddressAllocationMode ipAddressAllocationMode = EnumConvertionUtil.ConvertToIpAllocationMode(networkConnection.IpAddressAllocationMode) ?? IPAddressAllocationMode.Set;
            bool isConnected = networkConnection.IsConnected;

            string attachedNetworkName = networkConnection.Network;

            bool isAttachedToNetwork = IsAttachedToNetwork(networkConnection);
            
            CIVAppNetwork attachedNetwork = null;
            if (vm.VApp != null)
            {
                // Looks up the network by its exact name within the VM's own vApp.
                attachedNetwork = isAttachedToNetwork ? Client.VAppNetworkService.GetVAppNetworkByExactName(attachedNetworkName, vm.VApp.ConvertToVersion<CIVAppInterop>()) : (CIVAppNetwork)null;
            }

            IPAddress ipAddress = null;
            if (networkConnection.IpAddress != null && !IPAddress.TryParse(networkConnection.IpAddress, out ipAddress))
            {
                ipAddress = null;
                WriteParseVerboseError("IpAddress", networkConnection.IpAddress);
            }

            IPAddress externalIpAddress = null;
            if (networkConnection.ExternalIpAddress != null && !IPAddress.TryParse(networkConnection.ExternalIpAddress, out externalIpAddress))
            {
                externalIpAddress = null;
                WriteParseVerboseError("ExternalIpAddress", networkConnection.ExternalIpAddress);                
            }

            int index = networkConnection.NetworkConnectionIndex;
            // The raw connection and the client are passed along with the parsed values.
            return new CINetworkAdapterImpl(networkConnection.MACAddress, ipAddressAllocationMode, attachedNetwork, isConnected, index, isPrimaryNetwork, vm, ipAddress, externalIpAddress, networkConnection, Client);
        }

        private static bool IsAttachedToNetwork(NetworkConnection networkConnection)
        {
            // Any network name other than "none", in any letter case, counts as attached; "NONE"
            // and "None" both count as detached.
            return !String.Equals(DisconnectedNetworkName, networkConnection.Network, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Because this is an iterator, the null check on networks runs only when enumeration
        /// starts, not when the method is called.
        /// </summary>
        public IEnumerable<CINetworkAdapterInterop> GetNetworkAdapter(List<CIVAppNetworkInterop> networks, bool? isPrimary = null)
        {
            if (networks == null)
            {
                throw new ArgumentNullException("networks");
            }

            foreach (CIVAppNetworkInterop network in networks)
            {
                IEnumerable<CINetworkAdapterInterop> resultForNetwork = GetNetworkAdapterByVAppNetwork(network, isPrimary);
                resultForNetwork = new ErrorHandledStream<CINetworkAdapterInterop>(resultForNetwork);
                foreach (CINetworkAdapterInterop networkAdapter in resultForNetwork)
                {
                    yield return networkAdapter;
                }
            }
        }

        /// <summary>
        /// Reads the parent vApp's view once and scans the NetworkConnectionSection embedded in
        /// each child VM, yielding the connections whose network name matches, case-insensitively,
        /// the given network. Matching is by name because a connection refers to its network by
        /// name, not by Href.
        /// </summary>
        private IEnumerable<CINetworkAdapterInterop> GetNetworkAdapterByVAppNetwork(CIVAppNetworkInterop network, bool? isPrimaryFilter)
        {
            // Retrieve vApp view
            CloudClient viewClient = Client.ConnectivityService.ViewClient;
            VApp vAppView = (VApp) viewClient.GetView(network.VApp.Href);

            // Retrieve network name
            string networkName = network.Name;

            // Walk through the VMs of the vApp
            Vm[] vmdefs;
            // A vApp with no children or no VMs yields nothing.
            if (vAppView.Children != null && !CommonUtil.IsEmpty(vAppView.Children.Vm))
            {
                vmdefs = vAppView.Children.Vm; 
            }
            else
            {
                // Empty vApp
                yield break;
            }

            foreach (Vm vmdef in vmdefs)
            {
                // Get the NetworkConnectionSection
                NetworkConnectionSection networkConnectionSection = VMServiceImpl.GetSection<NetworkConnectionSection>(vmdef);
                // VMs without a section or without connections are skipped and never converted.
                if (networkConnectionSection != null && !CommonUtil.IsEmpty(networkConnectionSection.NetworkConnection))
                {
                    // Convert VM object link to VM query result. 
                    // (We convert only when we really have at least one network connection)
                    CIVM parentVm = null;
                    
                    // Walk thru the Network Connections
                    foreach (NetworkConnection networkConnection in networkConnectionSection.NetworkConnection)
                    {
                        // Detect by name, network is not Href
                        if (networkName.Equals(networkConnection.Network, StringComparison.OrdinalIgnoreCase))
                        {
                            bool isPrimaryNetwork = (networkConnection.NetworkConnectionIndex == networkConnectionSection.PrimaryNetworkConnectionIndex);

                            // Filter
                            if (isPrimaryFilter != null)
                            {
                                if (isPrimaryNetwork != isPrimaryFilter)
                                {
                                    continue;
                                }
                            }


                            // The VM object is created at most once per VM, only after its first
                            // matching connection passes the filter, and is reused for later
                            // connections of the same VM.
                            if (parentVm == null)
                            {
                                parentVm = Client.VMService.CreateVmByView(vmdef, network.VApp, vAppView);
                            }
                            // There is no try/catch here, unlike the per-VM path, so a conversion
                            // failure leaves this iterator and reaches the ErrorHandledStream
                            // wrapper in the caller.
                            CINetworkAdapterInterop networkAdapter = (CINetworkAdapterInterop)Client.NetworkAdapterService.GetNetworkAdapterByNetworkConnection(parentVm, isPrimaryNetwork, networkConnection);
                            yield return networkAdapter;

                        }
                    }
                }
            }
        }

        private void WriteParseVerboseError(string attributeName, string value)
        {
            // The placeholders are in reverse order: ("IpAddress", "abc") produces "Failed to
            // parse value 'abc' of attribute IpAddress".
            EvteTo.VimAutomation.Cloud.Util10.CommonUtil.WriteParseFailureVerboseError(string.Format("Failed to parse value '{1}' of attribute {0}", attributeName, value), Client.ConnectionId);
        }
        

        /// <summary>
        /// Updates one adapter on the server. A null argument leaves that setting unchanged, and
        /// networkSpecified with a null vAppNetwork detaches the adapter. Throws for a null
        /// adapter, and throws CIEntityNotFoundException with the VM's Id, or its Name when Id is
        /// null, when the section cannot be read.
        /// </summary>
        public CINetworkAdapterInterop SetCINetworkAdapter(CINetworkAdapterInterop networkAdapter, bool? isConnected, IPAddress ipAddress, IPAddressAllocationMode? ipAddressAllocationMode, bool resetMACAddress, string macAddress, bool networkSpecified, CIVAppNetworkInterop vAppNetwork, bool? primary)
        {
            if (networkAdapter == null)
            {
                throw new ArgumentNullException("networkAdapter");
            }

            // The adapter's index and its parent VM are the only keys used to find the connection
            // again on the server.
            CIVMInterop parentVm = ((CIVM) networkAdapter.VM).ConvertToVersion<CIVMInterop>();

            int index = networkAdapter.Index;

            CloudClient viewClient = Client.ConnectivityService.ViewClient;

            // Extract the current values of the Network Connection Section
            Vm vmView = new Vm(parentVm.Href, viewClient);
            
            NetworkConnectionSection networkConnectionSection = vmView.GetNetworkConnectionSection();

            if(networkConnectionSection == null)
            {
                // The network adapter does not exist.
                throw new CIEntityNotFoundException(parentVm.Id ?? parentVm.Name);
            }

            // All validation happens inside this call, before anything is sent, so a rejected
            // change throws without touching the server.
            AdjustNetworkConfiguration(networkAdapter, isConnected, ipAddress, ipAddressAllocationMode, resetMACAddress, macAddress, networkSpecified, vAppNetwork, primary, networkConnectionSection, index, parentVm);
                                 
            // Send the updated Network Connection Section to the server
            networkConnectionSection.UpdateServerData();
            
            // Output to pipeline the newly updated network adapter
            CINetworkAdapterInterop resultNetworkAdapter = GetNetworkAdapterByIndex(parentVm, index);
            // The result is read back from the server after the update, so it shows the values the
            // server actually kept.
            return resultNetworkAdapter;
        }

        /// <summary>
        /// Finds the connection with the given index, checks the requested change, then writes it
        /// into the section object in memory; the caller sends it. It throws ObjectNotFound when no
        /// connection has that index.
        /// </summary>
        private void AdjustNetworkConfiguration(
            CINetworkAdapterInterop networkAdapter, bool? isConnected,
            IPAddress ipAddress, IPAddressAllocationMode? ipAddressAllocationMode,
            bool resetMACAddress, string macAddress, bool networkSpecified, CIVAppNetworkInterop vAppNetwork, bool? primary,
            NetworkConnectionSection networkConnectionSection,
            int index, CIVMInterop parentVM)
        {
            // Find the affected network connection
            NetworkConnection networkConnection = null;
            if(!CommonUtil.IsEmpty(networkConnectionSection.NetworkConnection))
            {
                // Array.Find returns the first connection with the index, or null when none
                // matches.
                networkConnection = Array.Find(networkConnectionSection.NetworkConnection, connection => connection.NetworkConnectionIndex == index);
            }

            if(networkConnection == null)
            {
                throw new CIException("CloudImpl_VMServiceImpl_SetCINetworkAdapter_NetworkAdapterNotFound", ErrorCategory.ObjectNotFound, string.Format(Strings.CloudImpl_VMServiceImpl_SetCINetworkAdapter_NetworkAdapterNotFound, index, parentVM.Name), VimExceptionSeverity.Error, networkAdapter, null, null, Client.ConnectionId);
            }            

            // Validate transition
            if (ipAddress != null)
            {
                // Verify the target IP address allocation mode allows a static IP address
                IPAddressAllocationMode currentIpAllocationMode = networkAdapter.IPAddressAllocationMode;

                // A requested mode replaces the current one for this check: a current Dhcp adapter
                // given a static address and mode Set passes, because Set falls to the default
                // branch, while mode Pool with an address throws.
                if (ipAddressAllocationMode != null)
                {
                    currentIpAllocationMode = (IPAddressAllocationMode)ipAddressAllocationMode;
                }
                switch (currentIpAllocationMode)
                {
                        // Fail On static assignment fail on all other modes
                    case IPAddressAllocationMode.Dhcp:
                    case IPAddressAllocationMode.Pool:
                    case IPAddressAllocationMode.None:
                        throw new CIException("CloudImpl_VMServiceImpl_SetCINetworkAdapter_IPAddressNotApplicable", ErrorCategory.InvalidArgument, string.Format(Strings.CloudImpl_VMServiceImpl_SetCINetworkAdapter_IPAddressNotApplicable, currentIpAllocationMode), VimExceptionSeverity.Error, networkAdapter, null, null, Client.ConnectionId);

                    default:
                        break;

                }

            }

            // Network specified, connected to network but not IP address allocation
            if (networkSpecified && !IsAttachedToNetwork(networkConnection) && (ipAddressAllocationMode == null))
            {
                // Only the connection's current network is checked: setting a network on an
                // adapter that is now on "none" requires an explicit allocation mode.
                throw new CIException("CloudImpl_VMServiceImpl_SetCINetworkAdapter_IPAddressAllocationModeRequired", ErrorCategory.InvalidArgument, Strings.CloudImpl_VMServiceImpl_SetCINetworkAdapter_IPAddressAllocationModeRequired, VimExceptionSeverity.Error, networkAdapter, null, null, Client.ConnectionId);
            }

            // Adjust the network configuration

            // IsConnected
            if (isConnected != null)
            {
                networkConnection.IsConnected = isConnected.Value;
            }

            // IP address, only static allocation
            if (ipAddress != null)
            {
                networkConnection.IpAddress = ipAddress.ToString();
            }

            // IP address allocation mode
            if (ipAddressAllocationMode != null)
            {
                // The mode is stored as its enum name in upper case, so Dhcp becomes "DHCP".
                networkConnection.IpAddressAllocationMode = ipAddressAllocationMode.Value.ToString().ToUpper();
            }

            // Reset MacAddress
            if (resetMACAddress)
            {
                // Clearing runs first, so when both are given, the explicit MAC address below is
                // the value that stays.
                networkConnection.MACAddress = null;
            }

            // MAC address
            if (macAddress != null)
            {
                networkConnection.MACAddress = macAddress;
            }

            // Network (connection)
            if (networkSpecified)
            {
                // A null vAppNetwork writes "none", which detaches the connection.
                networkConnection.Network = (vAppNetwork == null) ? DisconnectedNetworkName : vAppNetwork.Name;
            }

            // primary
            if (primary != null)
            {
                // Only whether primary has a value is checked: the connection at index becomes the
                // section's primary for either true or false.
                networkConnectionSection.PrimaryNetworkConnectionIndex = index;
            }
        }

        /// <summary>
        /// Lists all adapters of the VM again through the per-VM path and returns the first one
        /// whose Index matches.
        /// </summary>
        private CINetworkAdapterInterop GetNetworkAdapterByIndex(CIVMInterop parentVm, int index)
        {
            // Retrieve all the Network adapters of the VM
            IEnumerable<CINetworkAdapterInterop> networkAdapters = GetNetworkAdapter(parentVm);

            // Find the one having the same index
            CINetworkAdapterInterop resultNetworkAdapter = networkAdapters.FilterIterator(item => index == item.Index).First();
            return resultNetworkAdapter;
        }
    }

    /// <summary>
    /// Exposes the NULL instances of the vApp network and org network implementations through the
    /// NullValues interface.
    /// </summary>
    internal class NullValuesImpl : NullValues
    {
        public CIVAppNetworkInterop CIVAppNetworkNull { get { return CIVAppNetworkImpl.NULL; } }
        public OrgNetworkInterop OrgNetworkNull { get { return OrgNetworkImpl.NULL; } }
    }
}

using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest
{
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

    /// <summary>
    /// Represents a NIC configured into the guest operating system of a virtual machine.
    /// </summary>
    public interface VMGuestNetworkInterface : VIObjectCore, NamedObject
    {
        /// <summary>
        /// Gets the default gateway of the device.
        /// </summary>
        string DefaultGateway { get; }

        /// <summary>
        /// Gets the DHCP policy for the DNS configuration of the device.
        /// </summary>
        DhcpPolicy? DnsPolicy { get; }
        
        /// <summary>
        /// Gets the DNS IP addresses of the device.
        /// </summary>
        string[] Dns { get; }

        /// <summary>
        /// Gets the DHCP policy for the WINS configuration of the device.
        /// </summary>
        DhcpPolicy? WinsPolicy { get; }

        /// <summary>
        /// Gets the WINS IP addresses of the device.
        /// </summary>
        string[] Wins { get; }

        /// <summary>
        /// Gets the IP address assigned to the device.
        /// </summary>
        string Ip { get; }
    
        /// <summary>
        /// Gets the IP policy of the device.
        /// </summary>
        DhcpPolicy IPPolicy { get; }

        /// <summary>
        /// Gets the ID that uniquely identifies the NIC in the guest operating system.
        /// </summary>
        [Obsolete("Use NetworkAdapterId instead")]
        string NicId { get; }

        /// <summary>
        /// Gets the network adapter ID.
        /// </summary>
        string NetworkAdapterId { get; }

        /// <summary>
        /// Gets the virtual device object that was used by the
        /// guest operating system to get the NIC information.
        /// </summary>
        NetworkAdapter NetworkAdapter { get; }

        /// <summary>
        /// Gets the subnet mask of the device.
        /// </summary>
        string SubnetMask { get; }

        /// <summary>
        /// Gets the description of the device.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets VM ID of the VM that this guestnic is a part of.
        /// </summary>
        string VMId { get; }

        /// <summary>
        /// Gets the VM object corresponding to the VMId
        /// </summary>
        VirtualMachine VM { get; }

        /// <summary>
        /// Gets the GuestNicInfo.DeviceConfigId as a string value.
        /// </summary>
        string RouteInterfaceId { get; }
    }
}

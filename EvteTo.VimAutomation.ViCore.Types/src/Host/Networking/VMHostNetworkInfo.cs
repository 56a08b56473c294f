using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
    /// <summary>
    /// Host-wide network configuration: gateways, DNS settings and every adapter and switch on the
    /// host.
    /// </summary>
    public interface VMHostNetworkInfo : VIObject, ExtensionData
    {
        string VMHostId { get;}

        VMHost VMHost
        {
            get;
        }

        /// <summary>
        /// The virtual machine kernel gateway.
        /// </summary>
        string VMKernelGateway { get; }
        
        /// <summary>
        /// The virtual machine kernel gateway device.
        /// </summary>
        [Obsolete("VMKernelGatewayDevice property is deprecated and will be removed in a future release.")]
        string VMKernelGatewayDevice { get; }

        /// <summary>
        /// The console gateway.
        /// </summary>
        string ConsoleGateway { get; }

        /// <summary>
        /// The console gateway device.
        /// </summary>
        string ConsoleGatewayDevice { get; }

        /// <summary>
        /// DNS address.
        /// </summary>
        string[] DnsAddress { get;}

        /// <summary>
        /// DNS from DHCP.
        /// </summary>
        bool DnsFromDhcp { get;}

        /// <summary>
        /// Domain name.
        /// </summary>
        string DomainName { get;}

        /// <summary>
        /// Host name.
        /// </summary>
        string HostName { get;}

        /// <summary>
        /// Search domain.
        /// </summary>
        string[] SearchDomain { get;}

        /// <summary>
        /// Virtual switches.
        /// </summary>
        VirtualSwitch[] VirtualSwitch { get; }
       
        /// <summary>
        /// Physical network adapters.
        /// </summary>
        PhysicalNic[] PhysicalNic { get; }

        /// <summary>
        /// Console network adapters.
        /// </summary>
        HostVirtualNic[] ConsoleNic { get; }

        /// <summary>
        /// VMKernel network adapters.
        /// </summary>
        HostVirtualNic[] VirtualNic { get; }
        
        /// <summary>
        /// The network interface.
        /// </summary>
        string DnsDhcpDevice { get; }

        /// <summary>
        /// Whether the IPv6 protocol is enabled.
        /// </summary>
        bool? IPv6Enabled { get; }

        /// <summary>
        /// The console IPv6 gateway.
        /// </summary>
        string ConsoleV6Gateway { get; }

        /// <summary>
        /// The network interface that uses the console IPv6 gateway.
        /// </summary>
        string ConsoleV6GatewayDevice { get; }

        /// <summary>
        /// The VMKernel IPv6 gateway.
        /// </summary>
        string VMKernelV6Gateway { get; }
        
        /// <summary>
        /// The network interface that uses the VMKernel IPv6 gateway.
        /// </summary>
        string VMKernelV6GatewayDevice { get; }

        /// <summary>
        /// Get the object that has the information if the DNS addresses are from DHCP.
        /// </summary>
        object ExtensionData2 {get;}
    }
}

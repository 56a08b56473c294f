/*
 * Read-only snapshot of a host's network setup. It covers the IPv4 and IPv6 gateways for both the
 * VMkernel and the service console, the DNS settings, the host and domain names and the search
 * domains. It also lists the virtual switches, the physical NICs and two separate lists of virtual
 * NICs.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System;
   using System.ComponentModel;

   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic;

   public interface VMHostNetworkInfoImpl : EvteTo.VimAutomation.Types.Host.VMHostNetworkInfo
   {
      [Description("Identifier of the VMHost.")]
      string VMHostId { get; }

      [Description("The name of the default VM kernel IP gateway.")]
      string VMKernelGateway { get; }

      [Description("The name of the default service console IP gateway.")]
      string ConsoleGateway { get; }

      /// <summary>
      /// Pairs with ConsoleGateway, naming the device through which that gateway is reached.
      /// </summary>
      [Description("Associates a console virtual network device with an IP gateway")]
      string ConsoleGatewayDevice { get; }

      [Description("DNS server addresses.")]
      string[] DnsAddress { get; }

      /// <summary>
      /// When DnsFromDhcp is true, DnsDhcpDevice names the device the DHCP results came from;
      /// otherwise DnsAddress holds the configured servers.
      /// </summary>
      [Description("Whether the host is using DHCP.")]
      bool DnsFromDhcp { get; }

      [Description("The virtual network device from which the DHCP results for the DNS configuration came.")]
      string DnsDhcpDevice { get; }

      [Description("The domain the host belongs to.")]
      string DomainName { get; }

      [Description("The host name.")]
      string HostName { get; }

      [Description("Array of domains (in order of preference) of DNS resolution of short names for hosts.")]
      string[] SearchDomain { get; }

      [Description("The configuration of a virtual switch.")]
      VirtualSwitch[] VirtualSwitch { get; }

      [Description("Physical NICs on the host.")]
      PhysicalNic[] PhysicalNic { get; }

      /// <summary>
      /// ConsoleNic and VirtualNic share the HostVirtualNic element type, so the array an entry
      /// sits in, not its type, marks it as a console interface.
      /// </summary>
      [Description("Service console interface.")]
      HostVirtualNic[] ConsoleNic { get; }

      [Description("Virtual NICs available on the host.")]
      HostVirtualNic[] VirtualNic { get; }

      /// <summary>
      /// Nullable, so the IPv6 state may be unknown even when the IPv6 gateway strings below are
      /// present.
      /// </summary>
      [Description("Whether IPv6 is enabled on the host.")]
      Nullable<bool> IPv6Enabled { get; }

      [Description("The name of the default IPv6 gateway.")]
      string ConsoleV6Gateway { get; }

      [Description("IPv6 gateway device name.")]
      string ConsoleV6GatewayDevice { get; }

      /// <summary>
      /// ConsoleV6Gateway and VMKernelV6Gateway share a description, but one is for the console and
      /// the other for the VMkernel, mirroring the IPv4 gateway pair.
      /// </summary>
      [Description("The name of the default IPv6 gateway.")]
      string VMKernelV6Gateway { get; }
   }
}

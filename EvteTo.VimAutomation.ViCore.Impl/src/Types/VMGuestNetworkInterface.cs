using EvteTo.VimAutomation.ViCore.Types.V1;
namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Ip includes the subnet mask while SubnetMask also holds it on its own. The nullable policies
   /// are null when unreported.
   /// </summary>
   public interface VMGuestNetworkInterface : VIObjectCore
   {
      // Default gateway for this adapter
      string DefaultGateway { get; }

      // Whether DNS is configured manually or using DHCP
      DhcpPolicy? DnsPolicy { get; }

      // All known IP DNS servers for this guest OS
      string[] Dns { get; }

      // Whether WINS is configured manually or using DHCP
      DhcpPolicy? WinsPolicy { get; }

      // All known WINS servers for this guest OS.
      string[] Wins { get; }

      // IP address for this network interface, including subnet mask.
      string Ip { get; }

      // Whether this network interaction is configured manually or using DHCP
      DhcpPolicy IPPolicy { get; }

      // Name of this network interface
      string Name { get; }

      // NIC identifier
      string NicId { get; }

      // Subnet mask for IP address
      string SubnetMask { get; }

      // Description for the machine type
      string Description { get; }

      // Virtual machine unique identifier
      string VMId { get; }

      // Route interface unique identifier
      string RouteInterfaceId { get; }
   }
}

/*
 * Console virtual NIC adding IPv6 addresses and nullable automatic, DHCP and enabled IPv6 flags.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic
{
    public interface HostConsoleVirtualNic : HostVirtualNic
    {
        IPv6Address[] IPv6 { get; }

        bool? AutomaticIPv6 { get; }

        bool? IPv6ThroughDhcp { get; }

        bool? IPv6Enabled { get; }
    }
}

/*
 * VMkernel virtual NIC adding a VMotionEnabled flag, IPv6 addresses and flags, and nullable fault
 * tolerance logging, Mtu and management traffic values.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic
{
    public interface HostVMKernelVirtualNic : HostVirtualNic
    {
        bool VMotionEnabled { get; }

        bool? FaultToleranceLoggingEnabled { get; }

        IPv6Address[] IPv6 { get; }

        bool? AutomaticIPv6 { get; }

        bool? IPv6ThroughDhcp { get; }

        bool? IPv6Enabled { get; }

        int? Mtu { get; }

        bool? ManagementTrafficEnabled { get; }
    }
}

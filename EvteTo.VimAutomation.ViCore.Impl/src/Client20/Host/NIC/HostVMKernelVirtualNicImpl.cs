/*
 * VMkernel virtual NIC view that adds a vMotion flag and a nullable fault-tolerance logging flag,
 * plus the same IPv6 members the console NIC declares.
 */
namespace EvteTo.VimAutomation.Client20.Host.NIC
{
   using EvteTo.VimAutomation.ViCore.Types.V1;

   // HostVMKernelVirtualNic Implementation
   public interface HostVMKernelVirtualNicImpl : EvteTo.VimAutomation.Types.Host.NIC.HostVMKernelVirtualNic, HostVirtualNicImpl
   {
      bool VMotionEnabled { get; }
      bool? FaultToleranceLoggingEnabled { get; }
      IPv6Address[] IPv6 { get; }
      bool? AutomaticIPv6 { get; }
      bool? IPv6ThroughDhcp { get; }
      bool? IPv6Enabled { get; }
   }
}

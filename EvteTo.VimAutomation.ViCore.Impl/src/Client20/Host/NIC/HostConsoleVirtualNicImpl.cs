/*
 * Console virtual NIC view that adds IPv6 addresses and three IPv6 flags to the virtual NIC
 * members; the flags are nullable, so each may be unknown.
 */
namespace EvteTo.VimAutomation.Client20.Host.NIC
{
   using EvteTo.VimAutomation.ViCore.Types.V1;

   // HostConsoleVirtualNic Implementation
   public interface HostConsoleVirtualNicImpl : EvteTo.VimAutomation.Types.Host.NIC.HostConsoleVirtualNic, HostVirtualNicImpl
   {
      IPv6Address[] IPv6 { get; }
      bool? AutomaticIPv6 { get; }
      bool? IPv6ThroughDhcp { get; }
      bool? IPv6Enabled { get; }
   }
}

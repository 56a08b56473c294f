/*
 * Base read-only NIC contract that both the virtual and the physical NIC interfaces extend:
 * identifiers, device name, MAC, DHCP flag, IP, subnet mask and name.
 */
namespace EvteTo.VimAutomation.Client20.Host.NIC
{
   // HostNic Implementation
   public interface HostNicImpl : EvteTo.VimAutomation.Types.Host.NIC.HostNic
   {
      string Id { get; }
      string VMHostId { get; }
      string DeviceName { get; }
      string Mac { get; }
      bool DhcpEnabled { get; }
      string IP { get; }
      string SubnetMask { get; }
      string Name { get; }
   }
}

/*
 * Adds the port group name to the base NIC members; both the console NIC and VMkernel NIC views
 * inherit it.
 */
namespace EvteTo.VimAutomation.Client20.Host.NIC
{
   // HostVirtualNic Implementation
   public interface HostVirtualNicImpl : EvteTo.VimAutomation.Types.Host.NIC.HostVirtualNic, HostNicImpl
   {
      string PortGroupName { get; }
   }
}

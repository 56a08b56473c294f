/*
 * Host NIC that also reports the name of its port group.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic
{
    public interface HostVirtualNic : HostNic
    {
        string PortGroupName { get;}
    }
}

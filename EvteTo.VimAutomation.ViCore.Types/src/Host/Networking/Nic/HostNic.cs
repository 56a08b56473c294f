/*
 * Base contract for host network adapters: id, owning host by id and object, device name, MAC,
 * DHCP flag, IP and subnet mask.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking.Nic
{
    public interface HostNic : VIObjectCore, NamedObject, ExtensionData
    {
        string Id { get;}
        string VMHostId { get; }
        EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VMHost VMHost { get;}
        string DeviceName { get;}
        string Mac {get;}
        bool DhcpEnabled {get;}
        string IP {get;}
        string SubnetMask {get;}
    }
}

/*
 * Members shared by host and distributed switches: port count, key and optional Mtu, plus name and
 * extension data.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
    public interface VirtualSwitchBase : VIObjectCore, NamedObject, ExtensionData
    {
        int NumPorts { get; }
        
        string Key { get; }

        int? Mtu { get; }
    }
}

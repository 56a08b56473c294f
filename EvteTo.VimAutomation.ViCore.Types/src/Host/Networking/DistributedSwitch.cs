/*
 * Distributed switch: a switch base that is also an inventory object, adding notes and a
 * datacenter.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
    public interface DistributedSwitch : VirtualSwitchBase, VIObject
    {
        string Notes { get;}

        Datacenter Datacenter { get;}
    }
}

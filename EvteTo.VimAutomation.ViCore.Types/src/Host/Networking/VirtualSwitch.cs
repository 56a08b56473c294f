/*
 * Host virtual switch on top of the switch base, adding free port count, NIC names and the owning
 * host by id and object. NumPorts, Key and Mtu hide base members of the same name and are marked
 * obsolete; read them through VirtualSwitchBase instead.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
    public interface VirtualSwitch : VirtualSwitchBase
    {
        int NumPortsAvailable { get; }
        
        string[] Nic { get; }

        string VMHostId { get; }

        VMHost VMHost { get; }

        [Obsolete(
            "This property is obsolete and exists for backward compatibility only. Use VirtualSwitchBase.NumPorts instead."
            )]
        int NumPorts { get; }

        [Obsolete(
            "This property is obsolete and exists for backward compatibility only. Use VirtualSwitchBase.Key instead."
            )]
        string Key { get; }

        [Obsolete(
            "This property is obsolete and exists for backward compatibility only. Use VirtualSwitchBase.Mtu instead."
            )]
        int? Mtu { get; }
    }
}

/*
 * Port group contracts: the base exposes a key and a switch, and the host port group adds ports,
 * VLAN id, switch name, and host and switch ids. Its Key, VirtualSwitch and Name hide inherited
 * members of the same name and are marked obsolete, so read those through VirtualPortGroupBase or
 * NamedObject instead.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
    public interface VirtualPortGroup : VirtualPortGroupBase
    {
        PortGroupPort[] Port { get; }

        int VLanId { get; }

        string VirtualSwitchName { get; }

        string VMHostId { get; }

        string VirtualSwitchId { get; }

        [Obsolete(
            "This property is obsolete and exists for backward compatibility only. Use VirtualPortGroupBase.Key instead."
            )]
        string Key { get; }

        [Obsolete(
            "This property is obsolete and exists for backward compatibility only. Use VirtualPortGroupBase.VirtualSwitch instead."
            )]
        VirtualSwitchBase VirtualSwitch { get; }

        [Obsolete(
            "This property is obsolete and exists for backward compatibility only. Use NamedObject.Name instead.")]
        string Name { get; }
    }

    /// <summary>
    /// Shared by host port groups and distributed port groups, both of which derive from it.
    /// </summary>
    public interface VirtualPortGroupBase : VIObjectCore, NamedObject, ExtensionData
    {
        string Key { get; }
        VirtualSwitchBase VirtualSwitch { get; }
    }
}

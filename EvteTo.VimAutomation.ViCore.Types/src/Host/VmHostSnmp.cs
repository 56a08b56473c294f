/*
 * SNMP agent settings of a host: enabled flag, port, read-only communities, trap targets, and the
 * host by id and object.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface VmHostSnmp : VIObjectCore, ExtensionData
    {
        bool Enabled { get; }

        int Port { get; }

        string[] ReadOnlyCommunities { get; }

        string VmHostId { get; }

        VMHost VMHost { get; }

        TrapTarget[] TrapTargets { get; }
    }
}

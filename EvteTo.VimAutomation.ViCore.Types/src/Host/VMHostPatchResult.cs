/*
 * Outcome of a patch for one host: id, host by id and object, and applicability, install,
 * reconnect and restart flags.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface VMHostPatchResult : VIObjectCore
    {
        string Id { get;}
        string VMHostId { get;}
        VMHost VMHost { get; }
        bool IsApplicable { get;}
        bool IsInstalled { get;}
        bool NeedsReconnect { get;}
        bool NeedsRestart { get;}

    }
}

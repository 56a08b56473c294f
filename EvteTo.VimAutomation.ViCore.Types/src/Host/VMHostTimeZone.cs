/*
 * Time zone on a host: owning host by id and object, description, GMT offset as an int, and key.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface VMHostTimeZone : VIObjectCore, NamedObject
    {
        string VMHostId { get; }

        VMHost VMHost { get; }

        string Description { get; }

        int GmtOffset { get; }

        string Key { get; }
    }
}

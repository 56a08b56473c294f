/*
 * Host profile contract: owning server by id and object, description, and reference host by id and
 * object.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile
{
    public interface VMHostProfile : VIObject, ExtensionData
    {
        string ServerId { get; }

        VIServer Server { get; }

        string Description { get; }

        string ReferenceHostId { get; }

        VMHost ReferenceHost { get; }
    }
}

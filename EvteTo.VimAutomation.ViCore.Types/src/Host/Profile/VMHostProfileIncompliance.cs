/*
 * Links a host and a host profile, each by id and object, to an array of incompliance elements.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile
{
    public interface VMHostProfileIncompliance : VIObjectCore, ExtensionData
    {
        string VMHostId { get; }
        VMHost VMHost { get; }
        string VMHostProfileId { get; }
        VMHostProfile VMHostProfile { get; }
        VMHostProfileIncomplianceElement[] IncomplianceElementList { get; }
    }
}

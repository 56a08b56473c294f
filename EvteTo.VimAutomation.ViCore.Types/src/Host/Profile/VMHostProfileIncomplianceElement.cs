/*
 * Single incompliance entry: a property name and a description string.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile
{
    public interface VMHostProfileIncomplianceElement : VIObjectCore
    {
        string PropertyName { get; }
        string Description { get; }
    }
}

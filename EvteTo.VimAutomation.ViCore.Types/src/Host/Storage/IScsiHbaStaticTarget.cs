/*
 * Static iSCSI target that adds its iSCSI name.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
    public interface IScsiHbaStaticTarget : IScsiHbaTarget, ExtensionData
    {
        string IScsiName { get;}
    }
}

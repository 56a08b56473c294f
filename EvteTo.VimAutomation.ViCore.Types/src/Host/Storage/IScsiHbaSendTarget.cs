using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
    /// <summary>
    /// An iSCSI target through which targets are discovered dynamically.
    /// </summary>
    public interface IScsiHbaSendTarget : IScsiHbaTarget, ExtensionData
    {
    }
}

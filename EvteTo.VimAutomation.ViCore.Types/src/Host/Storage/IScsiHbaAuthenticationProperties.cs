/*
 * CHAP settings of an iSCSI adapter: optional CHAP type, CHAP and mutual CHAP names, and nullable
 * enabled and inherited flags.
 */
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
    public interface IScsiHbaAuthenticationProperties : VIObjectCore
    {
        ChapType? ChapType { get; }
        bool? ChapInherited { get; }
        string ChapName { get; }
        bool? MutualChapEnabled { get; }
        bool? MutualChapInherited { get; }
        string MutualChapName { get; }
    }
}

/*
 * iSCSI adapter adding authentication capability and properties, alias and name, a software flag,
 * and optional current and max speeds.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Storage
{
    public interface IScsiHba : Hba
    {
        IScsiHbaAuthenticationCapability AuthenticationCapability { get; }
        IScsiHbaAuthenticationProperties AuthenticationProperties { get; }
        int? CurrentSpeedMb { get; }
        string IScsiAlias { get; }
        string IScsiName { get; }
        bool IsSoftwareBased { get; }
        int? MaxSpeedMb { get; }
    }
}

using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Account
{
    /// <summary>
    /// An account (user or group) defined on a server, as the host account types present it.
    /// </summary>
    public interface VIUserAccount : VIAccount
    {
    }
}

/*
 * Host group account that combines HostAccount and VIAccount and adds a string array of its users.
 */
namespace EvteTo.VimAutomation.Types.Host
{
    using PermissionManagement;

    public interface HostGroupAccount : HostAccount, VIAccount
    {
        string[] Users { get; }
    }
}

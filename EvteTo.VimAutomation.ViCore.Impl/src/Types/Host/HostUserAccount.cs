/*
 * Host user account that combines HostAccount and VIAccount and adds groups, a description and a
 * shell access flag.
 */
namespace EvteTo.VimAutomation.Types.Host
{
    using PermissionManagement;

    public interface HostUserAccount : HostAccount, VIAccount
    {
        string[] Groups { get; }

        string Description { get; }

        bool ShellAccessEnabled { get; }
    }
}

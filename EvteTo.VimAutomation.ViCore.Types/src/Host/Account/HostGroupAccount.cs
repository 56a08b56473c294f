/*
 * Group account on a host, adding the names of its users as strings.
 */
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Account
{
    public interface HostGroupAccount : HostAccount, VIUserAccount
    {
        string[] Users { get; }
    }
} 

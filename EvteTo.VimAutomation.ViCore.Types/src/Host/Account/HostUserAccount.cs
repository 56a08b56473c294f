/*
 * User account on a host with its groups and a shell access flag; Description is obsolete in
 * favour of VIAccount.Description.
 */
using System;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Account
{
    public interface HostUserAccount : HostAccount, VIUserAccount
    {
        string[] Groups { get; }

        [Obsolete("Use VIAccount.Description instead")]
        string Description { get; }
        
        bool ShellAccessEnabled { get; }
    }
}

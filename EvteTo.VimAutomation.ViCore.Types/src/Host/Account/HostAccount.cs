/*
 * Host account contract whose ServerId is marked obsolete in favour of VIAccount.Server.
 */
using System;
using EvteTo.VimAutomation.ViCore.Types.V1.PermissionManagement;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Account
{
    public interface HostAccount : VIAccount
    {
        [Obsolete("Use VIAccount.Server instead")]
        string ServerId { get; }
    }
} 

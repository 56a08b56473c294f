/*
 * Host module with a name and an options string, tied to a host; ServerId and Server are obsolete
 * in favour of VMHost.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface VmHostModule : VIObjectCore
    {
        VMHost VMHost { get; }

        [Obsolete("Use VMHost instead")]
        string ServerId { get; }

        [Obsolete("Use VMHost instead")]
        VIServer Server { get; }

        string Name { get; }

        string Options { get; }
    }
}

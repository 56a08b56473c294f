/*
 * Host patch record: id, host by id and object, description, and an install date that may be null.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    public interface VMHostPatch : VIObjectCore
    {
        string Id { get;}

        string VMHostId { get; }

        VMHost VMHost { get; }

        DateTime? InstallDate { get;}
        string Description { get;}
    }
}

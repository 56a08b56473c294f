using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
    /// <summary>
    /// Represents Datastore or DatastoreCluster.
    /// </summary>
    public interface StorageResource : VIObject
    {
        /// <summary>
        /// Total amount if space in GB.
        /// </summary>
        Decimal CapacityGB { get; }

        /// <summary>
        /// Free amount if space in GB.
        /// </summary>
        Decimal FreeSpaceGB { get; }
    }
}

using System;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
    /// <summary>
    /// Mounting state reported by Datastore.State, which supersedes the obsolete Accessible flag.
    /// </summary>
    public enum DatastoreState
    {
        Available,
        Maintenance,
        EnteringMaintenance,
        Unavailable
    }

    /// <summary>
    /// Represents Datastore.
    /// </summary>
    public interface Datastore : StorageResource, ExtensionData
    {
        /// <summary>
        /// The datacenter id.
        /// </summary>
        string DatacenterId { get; }

        /// <summary>
        /// The datacenter.
        /// </summary>
        Datacenter Datacenter { get; }

        /// <summary>
        /// The parent folder id.
        /// </summary>
        string ParentFolderId { get; }

        /// <summary>
        /// The parent folder.
        /// </summary>
        Folder ParentFolder { get; }
        
        /// <summary>
        /// Datastore browser path.
        /// </summary>
        string DatastoreBrowserPath { get; }

        /// <summary>
        /// Database free space.
        /// </summary>
        decimal FreeSpaceMB { get; }
        
        /// <summary>
        /// Database capacity.
        /// </summary>
        decimal CapacityMB { get; }

        /// <summary>
        /// Use State instead.
        /// </summary>
        [Obsolete("Use State instead.")]
        bool Accessible { get; }
        
        /// <summary>
        /// The type of the datastore.
        /// </summary>
        string Type { get; }

        /// <summary>Whether or not storageIORM is enabled</summary>
        bool StorageIOControlEnabled { get; }

        /// <summary>The storageIORM threshold in milliseconds</summary>
        int? CongestionThresholdMillisecond { get; }

        /// <summary>The mounting state of the datastore</summary>
        DatastoreState State { get; }

    }
}

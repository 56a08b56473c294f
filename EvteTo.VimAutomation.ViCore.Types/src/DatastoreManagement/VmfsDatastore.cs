namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
    /// <summary>
    /// Represents VMFS Datastore.
    /// </summary>
    public interface VmfsDatastore : Datastore
    {
        /// <summary>
        /// The file system version.
        /// </summary>
        string FileSystemVersion { get; }
    }
}

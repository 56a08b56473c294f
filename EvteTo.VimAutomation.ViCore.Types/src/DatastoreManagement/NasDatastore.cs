namespace EvteTo.VimAutomation.ViCore.Types.V1.DatastoreManagement
{
    /// <summary>
    /// Represents NAS Datastore.
    /// </summary>
    public interface NasDatastore : Datastore
    {
        /// <summary>
        /// The remote host.
        /// </summary>
        string RemoteHost { get; }

        /// <summary>
        /// The remote path.
        /// </summary>
        string RemotePath { get; }

        /// <summary>
        /// The user name.
        /// </summary>
        string UserName { get; }
    }
}

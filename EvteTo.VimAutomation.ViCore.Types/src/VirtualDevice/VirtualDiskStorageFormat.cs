namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents the different storage types of virtual disks.
    /// </summary>
    public enum VirtualDiskStorageFormat
    {
        /// <summary>
        /// This format is no longer supported.
        /// </summary>
        Thin2GB,

        /// <summary>
        /// This format is no longer supported.
        /// </summary>
        Thick,

        /// <summary>
        /// This format is no longer supported.
        /// </summary>
        Thick2GB,

       /// <summary>
       /// Storage is allocated on demand as the disk grows.
       /// </summary>
       Thin,

       /// <summary>
       /// Storage is allocated and zeroed when the disk is created.
       /// </summary>
       EagerZeroedThick,

       /// <summary>
       /// The format is not known.
       /// </summary>
       Unknown
    }
}

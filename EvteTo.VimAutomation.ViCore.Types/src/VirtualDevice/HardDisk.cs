namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a virtual hard disk connected to a virtual machine.
    /// </summary>
    public interface HardDisk : VirtualDevice
    {
        /// <summary>
        /// Gets the persistence policy; Unknown when there is no backing or its type is not
        /// recognized.
        /// </summary>
        PersistencePolicy Persistence { get; }
        DiskType DiskType { get; }
        /// <summary>
        /// Gets the backing file name of the disk.
        /// </summary>
        string Filename { get; }

        /// <summary>Capacity, in kilobytes.</summary>
        long CapacityKB { get; }

        /// <summary>Capacity, in gigabytes.</summary>
        decimal CapacityGB { get; }
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a floppy drive connected to a virtual machine.
    /// </summary>
    public interface FloppyDrive : VirtualDevice
    {
        /// <summary>
        /// Gets the path to the FLP file the drive is mapped to or null
        /// if there is no floppy image file backing the floppy disk.
        /// </summary>
        string FloppyImagePath { get; }

        /// <summary>
        /// Gets the name of the device on the host machine that the
        /// floppy drive is mapped to or null if it is not mapped.
        /// </summary>
        string HostDevice { get; }

        /// <summary>
        /// Gets the name of the device of the remote system the
        /// floppy device is mapped to or null if it is not mapped.
        /// </summary>
        string RemoteDevice { get; }
    }
}

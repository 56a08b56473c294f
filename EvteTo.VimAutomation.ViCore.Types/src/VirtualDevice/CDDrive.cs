namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a virtual CD drive connected to a virtual machine.
    /// </summary>
    public interface CDDrive : VirtualDevice
    {
        /// <summary>
        /// Gets the path to the ISO file that the CD drive
        /// is mapped to or null if it is not mapped.
        /// </summary>
        string IsoPath { get; }

        /// <summary>
        /// Gets the name of the device on the host that the
        /// CD drive is mapped to or null if it is not mapped.
        /// </summary>
        string HostDevice { get; }

        /// <summary>
        /// Gets the name of the device on the remote system
        /// that the CD drive is mapped to or null if it is
        /// not mapped.
        /// </summary>
        string RemoteDevice { get; }
    }
}

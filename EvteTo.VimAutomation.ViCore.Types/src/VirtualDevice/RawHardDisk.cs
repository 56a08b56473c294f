namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a raw virtual hard disk connected to a virtual machine.
    /// </summary>
    public interface RawHardDisk : HardDisk
    {
        /// <summary>
        /// Gets the path to the device on the VMKernel.
        /// </summary>
        string DeviceName { get; }

        /// <summary>
        /// Gets the SCSI identifier for the device.
        /// </summary>
        string ScsiCanonicalName { get; }
    }
}

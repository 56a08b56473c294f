namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a virtual hard disk connected to a virtual machine.
    /// </summary>
    public interface FlatHardDisk : HardDisk
    {
        /// <summary>
        /// Gets the storage format type of the device.
        /// </summary>
        VirtualDiskStorageFormat StorageFormat { get; }
    }
}

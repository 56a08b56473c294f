namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    using EvteTo.VimAutomation.Sdk.Types.V1;

    /// <summary>
    /// Represents a virtual device connected to a virtual machine.
    /// </summary>
    public interface VirtualDevice : VIObject
    {
        /// <summary>
        /// Gets the ID of the object the device is attached to.
        /// </summary>
        string ParentId { get; }
        VIObject Parent { get; }
        /// <summary>
        /// Gets the configured connectivity state of the device.
        /// </summary>
        ConnectInfo ConnectionState { get; }
    }
}

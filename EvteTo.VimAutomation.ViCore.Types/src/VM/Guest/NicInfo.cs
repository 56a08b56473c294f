namespace EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest
{
    using EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice;

    /// <summary>
    /// Represents a vNIC configured on a VM.
    /// </summary>
    public interface NicInfo
    {
        /// <summary>
        /// Gets the connectivity state of the device.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// Gets the virtual network adapter object
        /// that was used by the guest operating system
        /// to get the NIC information.
        /// </summary>
        NetworkAdapter Device { get; }

        /// <summary>
        /// Gets the IP addresses of the device.
        /// </summary>
        string[] IPAddress { get; }

        /// <summary>
        /// Gets the MAC address of the device.
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// Gets the network that the device is connected to.
        /// </summary>
        string NetworkName { get; }
    }
}

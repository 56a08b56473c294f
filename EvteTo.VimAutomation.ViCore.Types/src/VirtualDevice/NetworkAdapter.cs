using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice {
    /// <summary>
    /// Represents a virtual network adapter on a virtual machine.
    /// </summary>
    public interface NetworkAdapter : VirtualDevice {
        /// <summary>
        /// Gets the MAC address of the device.
        /// </summary>
        string MacAddress { get; }

        /// <summary>
        /// Gets whether or not wake-on-LAN is enabled on the device.
        /// </summary>
        bool WakeOnLanEnabled { get; }

        /// <summary>
        /// Gets the name of the network the NIC is connected to.
        /// </summary>
        string NetworkName { get; }

        /// <summary>
        /// Gets the type of network adapter.
        /// </summary>
        VirtualNetworkAdapterType Type { get; }
    }
}

using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice {
    /// <summary>
    /// Represents the VM view of the configured connectivity state for a
    /// virtual device.
    /// </summary>
    public interface ConnectInfo {
        /// <summary>
        /// If True, the device is configured to allow the user to connect
        /// or disconnect from within the VM guest operating system.
        /// 
        /// Only appears when the virtual device is backed by a physical
        /// resource.
        /// </summary>
        bool? AllowGuestControl { get; }

        /// <summary>
        /// If True, the virtual device is currently connected to its
        /// backing.
        /// </summary>
        bool? Connected { get; }

        /// <summary>
        /// If True, the virtual device will automatically connect to its
        /// backing after power-on.
        ///
        /// Only appears when the virtual device is backed by a physical
        /// resource.
        /// </summary>
        bool? StartConnected { get; }
    }
}

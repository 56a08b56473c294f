namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents the different network adapter types.
    /// </summary>
    public enum VirtualNetworkAdapterType
    {
        /// <summary>
        /// The device is of an unknown type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Fully emulated NIC, persistent ethernet address.
        /// (Focus: Compatibility.)
        /// </summary>
        e1000,

        /// <summary>
        /// 10/100M NIC vmxnet driver. For 32-bit OSes, vendor driver moves
        /// to vmxnet on VMtools install; 64-bit (and others) see flexible
        /// throughout.
        /// </summary>
        Flexible,

        /// <summary>
        /// A paravirtualized NIC. Not supported on some operating systems.
        /// (Focus: Performance.)
        /// </summary>
        Vmxnet,

        /// <summary>
        /// A high-performance virtual network adapter that supports
        /// advanced EvteTo networking technologies (such as TCP segmentation
        /// offload (TSO), jumbo frames, and 10 Gbps networking installments)
        /// and high-end Intel CPUs.
        /// (Focus: Performance.)
        /// </summary>
        EnhancedVmxnet,

        /// <summary>
        /// Recommended NIC, with additional high performance capabilities
        /// including multiqueue support (receive side scaling, multiple
        /// transmit queues), IPv6 offloads, and MSI/MSI-X interrupt delivery.
        /// (Focus: Performance.)
        /// </summary>
        Vmxnet3
    }
}

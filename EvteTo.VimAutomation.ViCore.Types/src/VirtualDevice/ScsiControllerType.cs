namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents the different types of SCSI controllers that can be connected
    /// to a virtual machine.
    /// </summary>
    public enum ScsiControllerType
    {
        /// <summary>
        /// Recommended parallel storage device type: the system will pick its
        /// default. (BusLogic for Windows versions before Windows Server 2008;
        /// LSI Logic otherwise.)
        /// </summary>
        Default,

        /// <summary>
        /// A virtualized SCSI controller designed for higher I/O performance
        /// and lower CPU use than the LSI Logic or BusLogic controllers.
        /// </summary>
        ParaVirtual,

        /// <summary>
        /// A virtual BusLogic controller optimised for older operating
        /// systems (Windows NT, Windows Server 2003 and Red Hat Linux).
        /// </summary>
        VirtualBusLogic,

        /// <summary>
        /// Recommended parallel storage class: a virtual LSI Logic controller
        /// optimised for later 64-bit operating systems (Windows Vista,
        /// Windows Server 2008 and Red Hat Linux 5).
        /// </summary>
        VirtualLsiLogic,

        /// <summary>
        /// A virtual LSI Logic SAS controller optimised for Windows 2008 and
        /// Windows 7 clusters.
        /// </summary>
        VirtualLsiLogicSAS
    }
}

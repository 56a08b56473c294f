namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents the sharing strategy for the virtual SCSI host bus
    /// adapter (HBA).
    /// </summary>
    public enum ScsiBusSharingMode
    {
        /// <summary>
        /// The virtual disk can not be shared by the virtual machines.
        /// </summary>
        NoSharing,

        /// <summary>
        /// The virtual disk can be shared by virtual machines on any
        /// ESX Server host.
        /// </summary>
        Physical,

        /// <summary>
        /// The virtual disk can be shared by virtual machines on the
        /// same ESX Server host.
        /// </summary>
        Virtual
    }
}

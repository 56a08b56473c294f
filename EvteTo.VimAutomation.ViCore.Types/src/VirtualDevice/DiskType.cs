namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// The possible types of backing for a hard disk.
    /// Similar to, but doesn't exactly match, the types listed in VirtualDiskManager::VirtualDiskType.
    /// </summary>
    public enum DiskType
    {
        /// <summary>
        /// Raw device mapping in virtual compatibility mode.
        /// </summary>
        RawVirtual,


        /// <summary>
        /// Raw device mapping in physical compatibility mode.
        /// </summary>
        RawPhysical,


        /// <summary>
        /// Flat virtual disk file. One of
        /// the following: thin, zeroedthick, eagerzeroedthick.
        /// </summary>
        Flat,


        /// <summary>
        /// This library couldn't tell which of the above three backing types were in use.
        /// </summary>
        Unknown
    }
}

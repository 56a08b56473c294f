namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents the persistence policy of a hard disk in a virtual
    /// machine.
    /// </summary>
    public enum PersistencePolicy
    {
        /// <summary>
        /// Any writes to the disk are written directly to disk and
        /// are not effected by snapshots or non-persistent mode.
        /// </summary>
        Persistent,

        /// <summary>
        /// If the disk has been placed in independent non-persistent
        /// mode, changes to the disk are stored in a redo file that
        /// is discarded when the virtual machine is powered off.
        /// </summary>
        NonPersistent,

        /// <summary>
        /// If the disk has been placed in independent persistent
        /// mode, during a write, the changes to the disk are stored
        /// in a redo file. At this point, the user can commit (write
        /// changes to the original disk), or undo (revert to the original state).
        /// </summary>
        Undoable,

        /// <summary>
        /// If the disk has been placed in independent persistent
        /// mode, during a write, any changes to the disk are written
        /// immediately as persistent changes of the disk and are
        /// unaffected by snapshots.
        /// </summary>
        IndependentPersistent,

        /// <summary>
        /// If the disk has been placed in independent non-persistent
        /// mode, any changes to the disk are discarded during power-off,
        /// essentially allowing this disk to travel from virtual machine to
        /// virtual machine, without risk of being overwritten.
        /// </summary>
        IndependentNonPersistent,

        /// <summary>
        /// No backing, or backing type not recognized.
        /// </summary>
        Unknown
    }
}

using System;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a SCSI controller that is connected to a virtual machine.
    /// </summary>
    public interface ScsiController : VirtualDevice
    {
        /// <summary>
        /// Gets whether virtual machines may share disks on this controller's bus.
        /// </summary>
        ScsiBusSharingMode BusSharingMode { get; }
        ScsiControllerType Type { get; }
        /// <summary>
        /// Gets the unit number of the controller itself.
        /// </summary>
        int UnitNumber { get; }
    }
}

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VirtualDevice
{
    /// <summary>
    /// Represents a ScsiDisk Passthrough device attached to a virtual machine.
    /// </summary>
    public interface ScsiPassthroughDevice : PassThroughDevice
    {
        /// <summary>
        /// Gets the key of the controller the ScsiDisk Device is attached to.
        /// </summary>
        int ControllerKey { get; }

        /// <summary>
        /// Gets the Unit number of the ScsiDisk Device.
        /// </summary>
        int UnitNumber { get; }

        /// <summary>
        /// Gets the Class of the ScsiDisk Device.
        /// </summary>
        string Class { get; }
    }
}

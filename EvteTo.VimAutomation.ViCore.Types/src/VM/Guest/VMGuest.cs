using System.Linq;
using System.Drawing;

namespace EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest
{
    using EvteTo.VimAutomation.Sdk.Types.V1;
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

    /// <summary>
    /// Represents guest information of a VM.
    /// </summary>
    public interface VMGuest : VIObjectCore, ExtensionData
    {
        /// <summary>
        /// Gets the full name of the base guest operating system.
        /// </summary>
        string OSFullName { get; }

        /// <summary>
        /// Gets the IP addresses of the guest machine from the
        /// primary NIC.
        /// </summary>
        string[] IPAddress { get; }

        /// <summary>
        /// Gets the state of the guest operating system.
        /// </summary>
        GuestState State { get; }

        /// <summary>
        /// Gets information for all logic disks in the guest operating system.
        /// </summary>
        DiskInfo[] Disks { get; }

        /// <summary>
        /// Gets the hostname of the guest operating system.
        /// </summary>
        string HostName { get; }

        /// <summary>
        /// Gets all of the NIC information for the virtual machine.
        /// </summary>
        NicInfo[] Nics { get; }

        /// <summary>
        /// Gets the screen resolution of the virtual machine or null
        /// if there is no virtual machine screen.
        /// </summary>
        Size? ScreenDimensions { get; }

        /// <summary>
        /// Gets the identifier of the VM with which the Guest is associated.
        /// </summary>
        string VmId { get; }

        /// <summary>
        /// Gets the virtual machine this guest resides on.
        /// </summary>
        VirtualMachine VM { get; }

        /// <summary>
        /// Gets the ID used by the VIX API to represent the VM.
        /// </summary>
        string VmUid { get; }

        /// <summary>
        /// Gets the name of the virtual machine or null
        /// if the guest has been retrieved using ViServer method.
        /// </summary>
        string VmName { get; }

        /// <summary>
        /// Gets the guest operating system family.
        /// </summary>
        string GuestFamily { get; }

        /// <summary>
        /// Gets the guest operating system type.
        /// </summary>
        string GuestId { get; }
    }
}

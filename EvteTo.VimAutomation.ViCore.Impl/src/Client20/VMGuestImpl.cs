/*
 * View of one VM's guest operating system as reported by its tools: OS name and guest ID, IP
 * addresses, state, disks, host name, NICs and screen size. It also carries the VM's ID and name,
 * so a caller can return to the VM.
 */
namespace EvteTo.VimAutomation.Client20 {
   using System;
   using System.ComponentModel;
   using System.Drawing;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

   public interface VMGuestImpl : EvteTo.VimAutomation.Types.VMGuest, EvteTo.VimAutomation.Types.VIObjectCore
   {
      [Description("Full operating system name as reported by EvteTo Tools.")]
      string OSFullName { get; }

      /// <summary>
      /// An array, so a guest may report several addresses or none.
      /// </summary>
      [Description("Primary IP address of the guest operating system.")]
      string[] IPAddress { get; }

      [Description("State of the guest operating system.")]
      GuestState State { get; }

      [Description("Disk information on the virtual machine, as reported by EvteTo Tools.")]
      DiskInfo[] Disks { get; }

      [Description("Hostname of the virtual machine, both short and fully qualified.")]
      string HostName { get; }

      [Description("Network information about the network adapters on the virtual machine.")]
      NicInfo[] Nics { get; }

      /// <summary>
      /// A nullable System.Drawing.Size: null when the guest reports no dimensions, otherwise Width
      /// and Height give the screen size.
      /// </summary>
      [Description("Screen width and height of the console screen.")]
      Nullable<Size> ScreenDimensions { get; }

      [Description("ID of this virtual machine.")]
      string VmId { get; }

      [Description("Name of this virtual machine.")]
      string VmName { get; }

      [Description("GuestId of OS running in this virtual machine.")]
      string GuestId { get; }
   }
}

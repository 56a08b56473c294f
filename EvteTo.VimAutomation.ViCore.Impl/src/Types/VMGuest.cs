using System.Drawing;
using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;

namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Guest data reported from inside the VM; values depend on the guest agent.
   /// </summary>
   public interface VMGuest : VIObjectCore
   {
      // String of the guest operating system name.
      string OSFullName { get; }

      // All known IP addresses for this guest OS
      string[] IPAddress { get; }

      // Indicates whether EvteTo Tools is installed or not.
      GuestState State { get; }

      // Object containing disk statistics
      ViCore.Types.V1.VM.Guest.DiskInfo[] Disks { get; }

      // The fully qualified domain name assigned to the guest operating system.
      string HostName { get; }

      // Object containing network adapter statistics
      ViCore.Types.V1.VM.Guest.NicInfo[] Nics { get; }

      // Maximum size of a guest OS screen (example 1024X768)
      System.Drawing.Size? ScreenDimensions { get; }

      // Id of the VM to which the guest belongs
      string VmId { get; }

      // Name of the VM to which the guest belongs
      string VmName { get; }

      // The generic type of the guest operating system installed on this virtual machine.
      string GuestFamily { get; }

      // The ID of this guest machine
      string GuestId { get; }
   }
}

using System.Security;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest
{
   /// <summary>
   /// Credentials for the host and the guest of a VM, and how long to wait for the VMware Tools,
   /// used by the operations run inside a guest.
   /// </summary>
   public class VixLoginInfoInterop
   {
      public string HostUser { get; set; }

      public SecureString HostPassword { get; set; }

      public string GuestUser { get; set; }

      public SecureString GuestPassword { get; set; }

      public int ToolsWaitSecs { get; set; }
   }
}

using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet
{
   /// <summary>
   /// Rights of the user running the session.
   /// </summary>
   public static class SecurityHelper
   {
      /// <summary>
      /// Whether the user is an administrator (root on Unix).
      /// </summary>
      public static bool IsCurrentUserAdministrator()
      {
         if (OperatingSystem.IsWindows())
         {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
               return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
         }
         return geteuid() == 0;
      }

      [DllImport("libc")]
      private static extern uint geteuid();
   }
}

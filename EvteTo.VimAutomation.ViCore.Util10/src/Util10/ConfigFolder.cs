using System;
using System.IO;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// The folders that keep the settings, recent servers and stored credentials: under the user's
   /// config folder (XDG config on Linux) and under the machine's common data folder.
   /// </summary>
   internal static class ConfigFolder
   {
      private const string FolderName = "EvteTo.VimAutomation";

      public static string User
      {
         get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), FolderName); }
      }

      public static string AllUsers
      {
         get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.DoNotVerify), FolderName); }
      }
   }
}

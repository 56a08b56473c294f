using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management.Automation;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Local files and folders of the cmdlets.
   /// </summary>
   public static class FileSystemHelper
   {
      /// <summary>
      /// The file system path of a PowerShell path (relative to the current location).
      /// </summary>
      public static string GetExpandedPath(string path, PathIntrinsics sessionPath)
      {
         return sessionPath.GetUnresolvedProviderPathFromPSPath(path);
      }

      public static bool IsPathExisting(string path)
      {
         return File.Exists(path) || Directory.Exists(path);
      }

      /// <summary>
      /// The name with the characters a file name cannot hold replaced by "_".
      /// </summary>
      public static string GetSafeFileName(string name)
      {
         char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
         return new string(name.Select(c => invalid.Contains(c) ? '_' : c).ToArray());
      }

      /// <summary>
      /// The paths of all files in the folder and its subfolders.
      /// </summary>
      public static List<string> GetDirectoryFilePathList(string directory)
      {
         return Directory.GetFiles(directory, "*", SearchOption.AllDirectories).ToList();
      }

      public static void DeleteDirectoryAndItsContents(string directory)
      {
         if (Directory.Exists(directory))
         {
            Directory.Delete(directory, true);
         }
      }
   }
}

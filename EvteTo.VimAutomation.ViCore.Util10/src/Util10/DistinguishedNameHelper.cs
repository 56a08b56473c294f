using System.IO;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// The distinguished names of hard disks and their datastores, from the disk file information:
   /// a disk is named by its connection, its base disk file and its file name.
   /// </summary>
   public static class DistinguishedNameHelper
   {
      /// <summary>
      /// [connection, disk file, disk name] of a base disk.
      /// </summary>
      public static string[] GetDistinguishedNameForBaseDisk(string connectionId, VmDiskFileInfo diskInfo, ref bool distinguishedNameChanged)
      {
         string diskFile = GetDiskFile(diskInfo);
         return new[] { connectionId, diskFile, Path.GetFileNameWithoutExtension(DatastorePathHelper.GetFilename(diskFile)) };
      }

      /// <summary>
      /// [connection, base disk file, disk name] of a delta disk: it is named by the base disk it
      /// is made from, so its name changed from its own file's.
      /// </summary>
      public static string[] GetDistinguishedNameForNonBaseDisk(string connectionId, VmDiskFileInfo diskInfo, ref bool distinguishedNameChanged)
      {
         string diskFile = GetDiskFile(diskInfo);
         string baseFile = diskInfo.ParentName ?? diskFile;
         distinguishedNameChanged = baseFile != diskFile;
         return new[] { connectionId, baseFile, Path.GetFileNameWithoutExtension(DatastorePathHelper.GetFilename(baseFile)) };
      }

      /// <summary>
      /// The name of the datastore of the disk file.
      /// </summary>
      public static string GetDatastoreDistinguishedName(VmDiskFileInfo diskInfo)
      {
         string diskFile = GetDiskFile(diskInfo);
         if (!DatastorePathHelper.IsDatastorePathValid(diskFile))
         {
            return null;
         }
         string datastoreName;
         string relativePath;
         DatastorePathHelper.ParseDatastorePath(diskFile, out datastoreName, out relativePath);
         return datastoreName;
      }

      /// <summary>
      /// The datastore path of the disk's (first) file.
      /// </summary>
      public static string GetDatastoreItemDistinguishedName(string[] filePath)
      {
         return filePath == null || filePath.Length == 0 ? null : filePath[0];
      }

      private static string GetDiskFile(VmDiskFileInfo diskInfo)
      {
         return diskInfo.FilePath != null && diskInfo.FilePath.Length > 0 ? diskInfo.FilePath[0] : diskInfo.Path;
      }
   }
}

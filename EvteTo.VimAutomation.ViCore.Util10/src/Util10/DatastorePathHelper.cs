using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

namespace EvteTo.VimAutomation.ViCore.Util10
{
   /// <summary>
   /// Datastore paths: "[datastore] folder/file"; "[datastore]" is the root of the datastore.
   /// </summary>
   public static class DatastorePathHelper
   {
      private static readonly Regex PathRegex = new Regex(@"^\s*\[([^\]]+)\]\s*(.*)$");

      public static bool IsDatastorePathValid(string datastorePath)
      {
         return datastorePath != null && PathRegex.IsMatch(datastorePath);
      }

      public static void ValidateDatastorePath(string datastorePath)
      {
         if (!IsDatastorePathValid(datastorePath))
         {
            throw new VimException("ViCore_DatastorePathHelper_ValidateDatastorePath_Invalid", ErrorCategory.InvalidArgument,
               string.Format("'{0}' is not a valid datastore path; the form is \"[datastore] folder/file\".", datastorePath),
               VimExceptionSeverity.Error, datastorePath);
         }
      }

      /// <summary>
      /// The datastore name and the path in the datastore ("/" separated, no leading "/").
      /// </summary>
      public static void ParseDatastorePath(string datastorePath, out string datastoreName, out string relativePath)
      {
         ValidateDatastorePath(datastorePath);
         Match match = PathRegex.Match(datastorePath);
         datastoreName = match.Groups[1].Value;
         relativePath = NormalizeRelativePath(match.Groups[2].Value);
      }

      /// <summary>
      /// "[datastore] path"; an empty path (or "/", "\") gives the root "[datastore]".
      /// </summary>
      public static string MakeDatastorePath(string datastoreName, string relativePath)
      {
         string path = NormalizeRelativePath(relativePath);
         return path.Length == 0 ? "[" + datastoreName + "]" : "[" + datastoreName + "] " + path;
      }

      public static bool IsDatastoreRootPath(string datastorePath)
      {
         Match match = datastorePath == null ? Match.Empty : PathRegex.Match(datastorePath);
         return match.Success && NormalizeRelativePath(match.Groups[2].Value).Length == 0;
      }

      /// <summary>
      /// The path of the folder holding the item ("[datastore]" for an item in the root).
      /// </summary>
      public static string GetParentDirectoryName(string datastorePath)
      {
         string datastoreName;
         string relativePath;
         ParseDatastorePath(datastorePath, out datastoreName, out relativePath);
         int slash = relativePath.TrimEnd('/').LastIndexOf('/');
         return MakeDatastorePath(datastoreName, slash < 0 ? string.Empty : relativePath.Substring(0, slash));
      }

      /// <summary>
      /// The last segment of the path (of a datastore path or a plain path).
      /// </summary>
      public static string GetFilename(string path)
      {
         if (path == null)
         {
            return null;
         }
         Match match = PathRegex.Match(path);
         string relativePath = NormalizeRelativePath(match.Success ? match.Groups[2].Value : path).TrimEnd('/');
         return relativePath.Substring(relativePath.LastIndexOf('/') + 1);
      }

      private static string NormalizeRelativePath(string path)
      {
         return (path ?? string.Empty).Replace('\\', '/').Trim().TrimStart('/');
      }
   }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;

using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest
{
   /// <summary>
   /// Base for copying host files into a guest; subclasses supply the three guest primitives, and
   /// this class drives the traversal and builds guest paths by OS type.
   /// </summary>
   internal abstract class GuestFileSystem
   {
      #region Public static fields

      internal const string PATH_SEPARATOR = @"\";
      internal const string ALTERNATE_PATH_SEPARATOR = @"/";

      #endregion

      #region Private fields

      private readonly OSType? _osType;

      #endregion

      #region Protected properties

      /// <summary>
      /// The ToolsStatus parameter defines the type of the GuestOS on the virtual machine
      /// It is used to differentiate between paths of different types (e.g. Windows vs Linux paths)
      /// </summary>
      protected OSType? OsType
      {
         get
         {
            return _osType;
         }
      }
      #endregion

      #region Constructors..

      protected GuestFileSystem(OSType? osType)
      {
         _osType = osType;
      }

      #endregion

      #region Protected methods

      /// <summary>
      /// Checks if the given directory exists in the virtual machine.
      /// </summary>
      /// <param name="absolutePath">Local path to the directory.</param>
      /// <returns>True if the directory exists; false otherwise.</returns>
      protected abstract bool DirectoryExistsInGuest(string absolutePath);

      /// <summary>
      /// Creates a directory in the virtual machine.
      /// </summary>
      /// <param name="absolutePath">Local path to the directory.</param>
      /// <param name="force">Indicating whether to overwrite file on destination.</param>
      protected abstract void MakeDirectoryInGuest(string absolutePath, bool force);

      /// <summary>
      /// Copies a file from local to the virtual machine.
      /// </summary>
      /// <param name="absoluteSourcePath">The path to the file on the local file system.</param>
      /// <param name="absoluteDestinationPath">The destination path (in the virtual machine).</param>
      /// <param name="force">Indicating whether to overwrite file on destination.</param>
      protected abstract void CopyFileFromHostToGuest(string absoluteSourcePath, string absoluteDestinationPath, bool force);

      #endregion

      /// <summary>
      /// Source may be a directory (its contents are copied, not the directory itself), a single
      /// file, or a path whose last segment is a wildcard; anything else throws. The destination
      /// directory is created first, so even an empty match leaves it in the guest.
      /// </summary>
      public void CopyFromLocalToGuest(string source, string destination, bool recursive, bool force)
      {
         // If destination directory doesn't exist create it.
         if (!DirectoryExistsInGuest(destination))
         {
            MakeDirectoryInGuest(destination, force);
         }

         // Use a queue for the files to be copied.
         // At the beginning it contains only the immediate children of the source directory (or only the source file).
         // As the method dequeues a directory it will add all of its children to the queue, thus implementing 
         // a traversal of the source directory using a non-recursive algorithm.
         var filesToAdd = new Queue<Pair<FileSystemInfo, string>>();

         // Every queued item's relative path is resolved against this directory, so it must be the
         // parent of whatever was enqueued first.
         DirectoryInfo sourceDirectory;
            
         // Start with the immediate children of the source directory (or only the source file).
         if (Directory.Exists(source))
         {
            // If the source exists and it is a directory, check if the "recursive" flag is true
            // If the source directory has sub folders and the "recursive" flag is false we will skip the sub folders
            sourceDirectory = new DirectoryInfo(source);
            EnqueuePendingFiles("",
               sourceDirectory.GetFiles(),
               filesToAdd);

            EnqueuePendingFiles("",
               sourceDirectory.GetDirectories(),
               filesToAdd);
         }
         else if (File.Exists(source))
         {
            // If the source exists and it is a file, add just the file to the queue
            sourceDirectory = new DirectoryInfo(Path.GetDirectoryName(source));
            // The file's relative directory is empty, so it lands directly under the destination.
            filesToAdd.Enqueue(new Pair<FileSystemInfo, string>(new FileInfo(source), ""));
         }
         // Otherwise try to use the file name of the path as a wildcard for the Source parameter
         // .../Directory/* copy all files from Directory to destination
         else
         {
            // Find the directory by cutting the file name
            sourceDirectory = new DirectoryInfo(Path.GetDirectoryName(source));
            // Check if the path has wildcard
            string sourceFile = Path.GetFileName(source);

            // A last segment with no wildcard at a path that is neither file nor directory means
            // the source is missing.
            if (WildcardPattern.ContainsWildcardCharacters(sourceFile))
            {
               // Matching ignores case, so "*.TXT" also picks up "a.txt".
               var wildcardPattern = new WildcardPattern(sourceFile, WildcardOptions.IgnoreCase);

               EnqueuePendingFiles(
                  String.Empty,
                  wildcardPattern,
                  sourceDirectory.GetFiles(),
                  filesToAdd);

               EnqueuePendingFiles(
                  String.Empty,
                  wildcardPattern,
                  sourceDirectory.GetDirectories(),
                  filesToAdd);
            }
            else
            {
               throw ExceptionHelper.CreateClientSideException(
                  "ViCore_GuestFileSystem_SourceFileMissing",
                  VimException.ErrorCategory.InvalidArgument,
                  null,
                  null,
                  typeof(VimException.ViError),
                  ResourceHelper.ResourceService,
                  null);
            }
         }

         // Breadth first: a directory's children go to the back of the queue, so all files at one
         // depth are copied before deeper ones.
         while (filesToAdd.Count > 0)
         {
            Pair<FileSystemInfo, string> createPair = filesToAdd.Dequeue();
            FileSystemInfo item = createPair.Left;
            string relativeDirectory = createPair.Right;

            // The relative path is joined with the guest separator and then also used for the
            // local path; for Linux, "sub/a.txt" still resolves on Windows because Path.Combine
            // accepts the forward slash.
            string guestBasedRelativePath = GuestPathCombine(relativeDirectory, item.Name);
            string sourceAbsolutePath = Path.Combine(
               sourceDirectory.FullName,
               guestBasedRelativePath);
            string destinationFileAbsolutePath = GuestPathCombine(destination,
                                                                           guestBasedRelativePath);
            string destinationDirectory = GuestPathCombine(destination, relativeDirectory);

            if (item is FileInfo)
            {
               // Checked per file because a file can be queued without its guest folder having
               // been made by this loop, as with a wildcard match under a missing destination
               // subfolder.
               if (!DirectoryExistsInGuest(destinationDirectory))
               {
                  MakeDirectoryInGuest(destinationDirectory, force);
               }
               CopyFileFromHostToGuest(sourceAbsolutePath, destinationFileAbsolutePath, force);
            }
            else
            {
               // Subdirectories are always created, even when not recursive, so the guest ends up
               // with empty folders at the first level.
               MakeDirectoryInGuest(destinationFileAbsolutePath, false);

               if (recursive)
               {
                  DirectoryInfo sourceSubDirectory = (DirectoryInfo)item;
                  EnqueuePendingFiles(
                     guestBasedRelativePath,
                     sourceSubDirectory.GetFiles(),
                     filesToAdd);

                  EnqueuePendingFiles(
                     guestBasedRelativePath,
                     sourceSubDirectory.GetDirectories(),
                     filesToAdd);
               }
            }
         }
      }

      private static void EnqueuePendingFiles(
         string relativeDirectory,
         WildcardPattern pattern,
         IEnumerable<FileSystemInfo> childFiles,
         Queue<Pair<FileSystemInfo, string>> filesToProcess)
      {
         if (childFiles == null)
         {
            return;
         }

         foreach (var childFile in childFiles)
         {
            if (pattern.IsMatch(childFile.Name))
            {
               filesToProcess.Enqueue(new Pair<FileSystemInfo, string>(childFile, relativeDirectory));
            }
         }
      }

      private string GuestPathCombine(string parentDirectory, string childDirectory)
      {
         return GuestPathCombine(parentDirectory, childDirectory, OsType);
      }

      /// <summary>
      /// This method returns the path to the parent folder of the directory that is passed as input
      /// The directory could have a path that ends having forward (/) or backward (\) slashes, so we will look for those
      /// EXAMPLES Format::
      ///    DirPath: "/tmp/sub_directory1/sub_directory2/"     after extraction:  "/tmp/sub_directory1" 
      ///    FilePath: "/tmp/sub_directory1/sub_directory2/file" after extraction: "/tmp/sub_directory1/sub_directory2/" 
      /// </summary>
      /// <param name="directory">The daitectory path</param>
      /// <param name="osType">The type of the OS extracted from the ToolsStatus. It will define the character to search for</param>
      /// <returns>Returns the path to the one level upper directory</returns>
      public static string GetParentDirectory(string directory, OSType? osType)
      {
         // Define which slash to search for based on the type of the Guest OS
         char slashToSearchFor = !osType.HasValue ? Path.AltDirectorySeparatorChar : 
                      osType.Value == OSType.Windows ? '\\' : 
                      osType.Value == OSType.Linux ? Path.AltDirectorySeparatorChar : Path.AltDirectorySeparatorChar;

         // Keeps the trailing separator: "/tmp/a/b/" gives "/tmp/a/b/". With no separator,
         // LastIndexOfAny returns -1 and the result is an empty string.
         return directory.Substring(0, directory.LastIndexOfAny(new char[] { slashToSearchFor }) + 1);
      }

      /// <summary>
      /// Makes a combination of parenDirectory and childDirectory using the appropriate Directory separator, depending on the passed OSType
      /// Also removes them if there are more than one separator
      /// </summary>
      /// <param name="parentDirectory">>Directory path</param>
      /// <param name="childDirectory">>Either One level children folder, or file name</param>
      /// <param name="osType">OS Type</param>
      /// <returns>Returns the whole path to the child directory or file</returns>
      public static string GuestPathCombine(string parentDirectory, string childDirectory, OSType? osType)
      {
         // With no known OS, the host's Path.Combine is used, which joins with a backslash on
         // Windows.
         if (!osType.HasValue)
         {
            return Path.Combine(parentDirectory, childDirectory);
         }

         switch (osType.Value)
         {
            case OSType.Windows:
               return Path.Combine(parentDirectory, childDirectory);
            case OSType.Linux:
               // An empty parent yields the child unchanged, so "" + "x" gives "x" and not "/x".
               if (parentDirectory == "")
               {
                  return childDirectory;
               }

               // Exactly one slash joins the parts: "/tmp" + "/a" and "/tmp/" + "a" both give
               // "/tmp/a". Only one leading slash is stripped from the child.
               if (!parentDirectory.EndsWith(ALTERNATE_PATH_SEPARATOR))
               {
                  parentDirectory += ALTERNATE_PATH_SEPARATOR;
               }
               if (childDirectory.StartsWith(ALTERNATE_PATH_SEPARATOR))
               {
                  childDirectory = childDirectory.Remove(0, ALTERNATE_PATH_SEPARATOR.Length);
               }
               return parentDirectory + childDirectory;
            default:
               return Path.Combine(parentDirectory, childDirectory);
         }
      }

      private static void EnqueuePendingFiles(
         string relativeDirectory,
         IEnumerable<FileSystemInfo> childFiles,
         Queue<Pair<FileSystemInfo, string>> filesToProcess)
      {
         if (childFiles == null)
            return;

         foreach (var childFile in childFiles)
         {
            filesToProcess.Enqueue(new Pair<FileSystemInfo, string>(childFile, relativeDirectory));
         }
      }

      public static string GetFileName(string path, OSType? osType)
      {
         // Define which slash to search for based on the type of the Guest OS
         char slashToSearchFor = !osType.HasValue ? Path.AltDirectorySeparatorChar : 
                      osType.Value == OSType.Windows ? '\\' : 
                      osType.Value == OSType.Linux ? Path.AltDirectorySeparatorChar : Path.AltDirectorySeparatorChar;
         
         // Without a separator, -1 + 1 is 0, so the whole path is returned as the file name.
         return path.Substring(path.LastIndexOfAny(new char[] { slashToSearchFor }) + 1);
      }
   }
}

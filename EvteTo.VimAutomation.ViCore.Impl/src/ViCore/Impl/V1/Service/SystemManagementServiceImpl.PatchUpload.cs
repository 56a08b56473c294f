namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel;
   using System.IO;
   using System.Management.Automation;
   using System.Net;
   using System.Security;
   using System.Text.RegularExpressions;
   using System.Xml;
   using EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
   using EvteTo.VimAutomation.Sdk.Types.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Host;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Types.V1;
   using EvteTo.VimAutomation.ViCore.Types.V1.Host;
   using EvteTo.VimAutomation.ViCore.Util10;
   using EvteTo.VimAutomation.ViCore.Util10.Task;

   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
   using ViErrorHandling = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using TaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.TaskInterop;
   using ClientSideTaskInterop = EvteTo.VimAutomation.ViCore.Interop.V1.Task.ClientSideTaskInterop;
   using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;

   /// <summary>
   /// Service which provides access to vSphere system management operations.
   /// </summary>
   public partial class SystemManagementServiceImpl :
      SystemManagementService
   {
      #region Patching25

      /// <summary>
      /// Installs specified patches on the specified host.
      /// </summary>
      /// <param name="host">Host to install the patches to.</param>
      /// <param name="patchLocation">Location of the patches.</param>
      /// <returns>The result of the patch installation.</returns>
      private TaskInterop InstallVMHostPatch25(VMHostInterop host, IEnumerable<string> patchLocation)
      {
         // Runs as a client-side task. A failure on one location is added to the non-terminating
         // error list, so the other locations are still processed.
         return ClientSideTaskImpl.Run(null, null,
            (task, taskResult) =>
            {
               // Parse and group remote repositories

               var repositoryToUpdateListMap = new Dictionary<string, List<string>>();

               foreach (var currentPatchLocation in patchLocation)
               {
                  string location = null;
                  string updateId = null;

                  try
                  {
                     // A location that does not match the repository/update-id pattern is validated,
                     // which throws VimException. The catch below records it, and the location is skipped.
                     if (!ParseRemotePatchLocation(currentPatchLocation, out location, out updateId))
                     {
                        TryValidateUpdateLocation25(currentPatchLocation, false);
                     }

                     // Only locations matching the repository/update-id pattern are grouped.
                     if(ParseRemotePatchLocation(currentPatchLocation, out location, out updateId))
                     {
                        // Groups update ids by repository so each repository is visited once. The
                        // same id given twice is kept twice and installed twice.
                        if (!repositoryToUpdateListMap.ContainsKey(location))
                        {
                            repositoryToUpdateListMap[location] = new List<string>();
                        }

                        repositoryToUpdateListMap[location].Add(updateId);
                     }
                  }
                  catch (VimException ex)
                  {
                     task.NonTerminatingErrorList.Add(ex);
                  }
               }

               // -- Install/Update patches

               var hostPatchManager = GetHostPatchManagerByHostId(host.Id);
               var hostPatchStatusList = new List<HostPatchManagerStatus>();
               var patchManagerLocator = new HostPatchManagerLocator();

               foreach (var repository in repositoryToUpdateListMap.Keys)
               {
                foreach (var updateId in repositoryToUpdateListMap[repository])
                {
                    // Rebuilds the full location as repository plus id, without the trailing
                    // slash. For example "/tmp/patch-a/" plus "ESX350-200801-BG".
                    patchManagerLocator.Url = repository + updateId;
                    try
                    {
                        // Each update has its own try, so one failed install does not stop the
                        // rest. Scanning happens only after a successful install, so the status
                        // list holds only updates whose install call returned.
                        hostPatchManager.InstallHostPatch(patchManagerLocator, updateId, false);
                        hostPatchStatusList.AddRange(hostPatchManager.ScanHostPatch(
                                    patchManagerLocator, new[] { updateId }));
                    }
                    catch (Exception ex)
                    {
                        // Server faults are converted into client errors and reported as
                        // non-terminating.
                        task.NonTerminatingErrorList.Add(
                            _client.ErrorService.
                            ConvertRawServerException(
                            "Client20_SystemManagementServiceImpl_InstallVMHostPatch25_ViError",
                            ex));
                    }
                }
               }

               // Returns one result per scanned status. The list is empty when nothing was
               // installed.
               return GetHostPatchResultList(host.Id, hostPatchStatusList);
            });
      }

      /// <summary>
      /// Installs a patch on a host using patching files located on the user's machine.
      /// </summary>
      /// <param name="host">Host to install the patch to.</param>
      /// <param name="patchLocation">Location of the patch on the user's machine.</param>
      /// <param name="username">Username to use if certificate authentication fails.</param>
      /// <param name="password">Password to use if certificate authentication fails.</param>
      /// <returns>The result of the patch installation.</returns>
      private TaskInterop InstallVMHostPatchFromUserSystem25(
         VMHostInterop host, IEnumerable<string> patchLocation,
         string username, SecureString password)
      {
         return ClientSideTaskImpl.Run(null, null,
            (task, taskResult) =>
            {
               var tempUploadFolderPath = GetHostTempNewFolderLocation(host);

               var tempUploadUriPath = tempUploadFolderPath.Substring(tempUploadFolderPath.IndexOf("/tmp"));

               // -- Upload patches and get upload locations

               var uploadRepoList = new List<string>();

               foreach (var currentPatchLocation in patchLocation)
               {
                  try
                  {
                     // Validate patch

                     TryValidateUpdateLocation25(currentPatchLocation, true);

                     var uploadResultPath = UploadFilesAndGetUpdateId(currentPatchLocation, tempUploadFolderPath, host, username, password);

                     // The trailing "/" keeps the entry in the "<repository>/<updateId>/" shape
                     // that ParseRemotePatchLocation matches in InstallVMHostPatch25.
                     uploadRepoList.Add(tempUploadUriPath + uploadResultPath + "/");
                  }
                  catch (VimException ex)
                  {
                     task.NonTerminatingErrorList.Add(ex);
                  }
               }

               // -- Install/Update patches -- //

               List<VMHostPatchResultInterop> resultList = null;

               // When every upload failed, the install step is skipped and the task result stays
               // null.
               if (uploadRepoList.Count > 0)
               {
                  // Waits for the nested install task before continuing, so the uploads are
                  // finished and the results are captured before this task completes.
                  this._client.TaskService.
                     WaitForTask(InstallVMHostPatch25(host, uploadRepoList),
                     (patchTask, patchTaskResult, writeResultToScreen) =>
                     {
                        resultList = (List<VMHostPatchResultInterop>)patchTaskResult;
                     });
               }

               // This can be null when no upload succeeded. Errors are reported only through the
               // non-terminating list.
               return resultList;
            });
      }

      /// <summary>
      /// Parse remote location.
      /// </summary>
      /// <param name="location">Remote location.</param>
      /// <param name="repositoryLocation">Extracted remote location for the repository.</param>
      /// <param name="updateId">Extracted update id.</param>
      /// <returns>Returns 'true' if the remote location may be used by the patch manager, otherwise - 'false'.</returns>
      private static bool ParseRemotePatchLocation(string location, out string repositoryLocation, out string updateId)
      {
         // The repository group is greedy and ends at the last slash before the update id. For
         // example "/tmp/patch-a/ESX350-200801-BG/" gives repository "/tmp/patch-a/" and updateId
         // "ESX350-200801-BG". Matching ignores case, and a single trailing slash is optional.
         var regex = new Regex(@"^(?<repository>\S*/)(?<updateId>ESX3\d+\-\d+\-[A-Z]{2})/?$", RegexOptions.IgnoreCase);

         var match = regex.Match(location);

         if (match.Success)
         {
            repositoryLocation = match.Groups["repository"].Value;
            updateId = match.Groups["updateId"].Value;
         }
         else
         {
            repositoryLocation = null;
            updateId = null;
         }

         // Returns false when the pattern does not match, with both outputs left null.
         return !(string.IsNullOrEmpty(repositoryLocation) || string.IsNullOrEmpty(updateId));
      }

      #endregion

      /// <summary>
      /// Validate the update location.
      /// </summary>
      /// <param name="location">Location for the update.</param>
      /// <param name="isLocalLocation">Flag to indicate if the location is local.</param>
      private void TryValidateUpdateLocation40(string location, bool isLocalLocation)
      {
         // Archive contents are checked only for local locations. A remote .zip passes without
         // inspection.
         if (IsPatchLocationPointingToArchive(location))
         {
            if (isLocalLocation && !IsValidUpdateArchive40(location))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_SystemManagementServiceImpl_TryValidateUpdateLocation40_InvalidArchive",
                  ViErrorHandling.ErrorCategory.InvalidArgument, location, null, typeof(VimException),
                  ResourceHelper.ResourceService, _client.ConnectionId, location);
            }
         }
         else if (!IsPatchLocationPointingToBinary(location))
         {
            // Anything that is neither .zip nor .vib is rejected as an invalid location.
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_TryValidateUpdateLocation40_InvalidLocation",
               ViErrorHandling.ErrorCategory.InvalidArgument, location, null, typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId, location);
         }
      }

      /// <summary>
      /// Validate the update location in case of applying patch on 25.x host.
      /// </summary>
      /// <param name="location">Location for the update.</param>
      /// <param name="isLocalLocation">Flag to indicate if the location is local.</param>
      private void TryValidateUpdateLocation25(string location, bool isLocalLocation)
      {
         var hasInvalidLocation = false;

         // For 25 hosts a remote archive must match the repository/update-id pattern, while a
         // local archive must unpack to a valid bundle.
         if (IsPatchLocationPointingToArchive(location))
         {
            if (isLocalLocation)
            {
               if (!IsValidUpdateArchive25(location))
               {
                  throw ExceptionHelper.CreateClientSideException(
                     "Client20_SystemManagementServiceImpl_TryValidateUpdateLocation25_InvalidArchive",
                     ViErrorHandling.ErrorCategory.InvalidArgument, location, null, typeof(VimException),
                     ResourceHelper.ResourceService, _client.ConnectionId, location);
               }
            }
            else
            {
               string location1;
               string location2;

               hasInvalidLocation = !ParseRemotePatchLocation(location, out location1, out location2);
            }
         }
         else if (IsPatchLocationPointingToBinary(location))
         {
            // Single .vib files are rejected as not supported, rather than as invalid, so callers
            // can tell the two cases apart.
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_TryValidateUpdateLocation25_PartialPatchingNotSupported",
               ViErrorHandling.ErrorCategory.NotSupported, location, null, typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId, location);
         }
         else
         {
            // Any other extension is treated as an invalid location.
            hasInvalidLocation = true;
         }

         if (hasInvalidLocation)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_SystemManagementServiceImpl_TryValidateUpdateLocation25_InvalidLocation",
               ViErrorHandling.ErrorCategory.InvalidArgument, location, null, typeof(VimException),
               ResourceHelper.ResourceService, _client.ConnectionId, location);
         }
      }

      /// <summary>
      /// Get a bool flag to indicate if the archive to be used is valid on 40+ hosts.
      /// </summary>
      /// <param name="archiveFullName">Archive to be checked.</param>
      /// <returns>True or false.</returns>
      private static bool IsValidUpdateArchive40(string archiveFullName)
      {
         var result = false;

         if (File.Exists(archiveFullName))
         {
            // Create temporary folder
            var tempFolder = Directory.CreateDirectory(GetLocalNewTempFolderLocation());
            // Unlike the 25 variant, extraction errors here propagate to the caller. The finally
            // block still removes the temporary folder.
            try
            {
               // Unzip all
               ZipHelper.UnzipAllContentsToFolder(archiveFullName, tempFolder.FullName);

               // Check for metadata
               if (File.Exists(tempFolder.FullName + "evteto.xml"))
               {
                  result = true;
               }
            }
            finally
            {
               // Clear temporary folder
               FileSystemHelper.DeleteDirectoryAndItsContents(tempFolder.FullName);
            }
         }

         return result;
      }

      /// <summary>
      /// Get a bool flag to indicate if the archive to be used is valid on 25.x hosts.
      /// </summary>
      /// <param name="archiveFullName">Archive to be checked.</param>
      /// <returns>True or false.</returns>
      private static bool IsValidUpdateArchive25(string archiveFullName)
      {
         var result = false;

         if (File.Exists(archiveFullName))
         {
            // Create temporary folder
            var tempFolder = Directory.CreateDirectory(GetLocalNewTempFolderLocation());

            try
            {
               // Unzip all
               ZipHelper.UnzipAllContentsToFolder(archiveFullName, tempFolder.FullName);

               // Check for metadata
               var innerFolders = tempFolder.GetDirectories();
               // GetDirectories gives no ordering guarantee, so only the first top-level folder is
               // checked. An archive with no folder throws here, and the catch below turns that
               // into false.
               var updateID = innerFolders[0].Name;
               // The folder name must contain the update-id form. The contents.xml path relies on
               // FullName ending with a separator.
               if (Regex.IsMatch(updateID, "ESX3\\d+\\-\\d+\\-[A-Z]{2}")
                   && File.Exists(tempFolder.FullName + updateID + "\\contents.xml"))
               {
                  result = true;
               }
            }

            catch
            {
               // Any extraction or lookup failure counts as an invalid archive, never as an error.
               result = false;
            }
            finally
            {
               // Clear temporary folder
               FileSystemHelper.DeleteDirectoryAndItsContents(tempFolder.FullName);
            }
         }

         return result;
      }

      /// <summary>
      /// Gets a new temporary folder location on the user's machine, based on the current user's Temp folder.
      /// </summary>
      /// <returns>The local temporary folder location.</returns>
      private static string GetLocalNewTempFolderLocation()
      {
         // The trailing backslash is required, because callers append file names straight onto
         // DirectoryInfo.FullName (for example tempFolder.FullName + "evteto.xml"). Without it
         // the name would join the folder name instead of sitting inside the folder.
         return string.Format("{0}patch-{1}\\",
            Path.GetTempPath(),
            Guid.NewGuid());
      }

      private static string GetHostTempNewFolderLocation(VMHostInterop host)
      {
         return string.Format("https://{0}/tmp/patch-{1}/",
            host.Name,
            Guid.NewGuid());
      }

      /// <summary>
      /// Builds a new VIM HostPatchManager based on the supplied host id.
      /// </summary>
      /// <param name="hostId">The host id.</param>
      /// <returns>New VIM HostPatchManager.</returns>
      private HostPatchManager GetHostPatchManagerByHostId(string hostId)
      {
         var viNetClient = _client.ConnectivityService.ViNetClient;

         var hostSystem = new HostSystem(viNetClient, InteropHelper.ConvertToMoRef(hostId));

         // Loads only the patch manager reference, so no other host properties are fetched.
         hostSystem.UpdateViewData(new string[] { "configManager.patchManager" });

         return new HostPatchManager(viNetClient, hostSystem.ConfigManager.PatchManager);
      }

      /// <summary>
      /// Get a bool flag to indicate if the patch location is a vib.
      /// </summary>
      /// <param name="location">Location for the patch.</param>
      /// <returns>The result.</returns>
      private static bool IsPatchLocationPointingToBinary(string location)
      {
         return location.EndsWith(@".vib", StringComparison.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Get a bool flag to indicate if the patch location is an archive.
      /// </summary>
      /// <param name="location">Location for the patch.</param>
      /// <returns>The result.</returns>
      private static bool IsPatchLocationPointingToArchive(string location)
      {
         return location.EndsWith(@".zip", StringComparison.OrdinalIgnoreCase);
      }

      /// <summary>
      /// Gets a list of files to upload from an archive on the user's machine.
      /// </summary>
      /// <param name="metadataPath">The path of the archive on the user's machine.</param>
      /// <returns>List of local file paths to be uploaded.</returns>
      private List<string> GetFilesToUpload40(string metadataPath)
      {
         var uploadFilePathList = new List<string>();

         var xmlContentStream = ZipHelper.UnzipFileToMemoryStream(metadataPath, @"evteto.xml");

         var xmlDocument = new XmlDocument();
         // A null resolver stops external DTDs and entities in the archive metadata from being
         // fetched.
         xmlDocument.XmlResolver = null;
         xmlDocument.Load(xmlContentStream);
         xmlContentStream.Close();

         var workingFolderPath = Directory.GetParent(metadataPath).FullName;

         var xmlNodes = xmlDocument.SelectNodes(@"//vib/vibFile/relativePath");

         foreach (XmlNode nodeItem in xmlNodes)
         {
            var fileRelativePath = nodeItem.InnerText;

            if (string.IsNullOrEmpty(fileRelativePath))
            {
               // When relativePath is empty, the file name falls back to the sibling vibID plus
               // ".vib". This throws if vibID is absent.
               var fileNameNode = nodeItem.ParentNode.ParentNode.SelectSingleNode(@"vibID");
               fileRelativePath = fileNameNode.InnerText + @".vib";
            }

            // Metadata paths use "/" and are converted to local separators under the archive's
            // folder.
            var filePath = workingFolderPath + @"\" + fileRelativePath.Replace('/', '\\');
            if (!File.Exists(filePath))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_SystemManagementServiceImpl_UploadFilesAndGetUpdateLocation_MissingFile",
                  ViErrorHandling.ErrorCategory.InvalidArgument, filePath, null, typeof(VimException),
                  ResourceHelper.ResourceService, _client.ConnectionId, filePath, metadataPath);
            }

            // Several entries can point to the same file. Each file is uploaded only once.
            if (!uploadFilePathList.Contains(filePath))
            {
               uploadFilePathList.Add(filePath);
            }
         }

         return uploadFilePathList;
      }

      /// <summary>
      /// Uploads a list of files on the user's machine to the host and returns their locations on the host.
      /// </summary>
      /// <param name="patchFileList">The file list.</param>
      /// <param name="host">The host we are patching.</param>
      /// <param name="username">Username to use if certificate authentication fails.</param>
      /// <param name="password">Password to use if certificate authentication fails.</param>
      /// <param name="parentTask">The parent patching task.</param>
      /// <param name="uploadsLocationList">Will contain the list of update locations for the uploaded files (for example "/tmp/folder/ESX310-00-TP").</param>
      /// <param name="cleanupLocationList">Will contain the list of locations which must be removed after performing the update.</param>
      private void UploadFilesAndGetUpdateLocationList(
         IEnumerable<HostPatchFileInfoImpl> patchFileList, VMHostInterop host,
         string username, SecureString password, ClientSideTaskInterop parentTask,
         out List<string> uploadsLocationList, out List<string> cleanupLocationList)
      {
         var updateLocation = "";
         uploadsLocationList = new List<string>();
         cleanupLocationList = new List<string>();
         // The total covers every bundle, including its metadata files, so progress is measured
         // against all the bytes to upload.
         long totalUploadBytes = 0;
         foreach (var file in patchFileList)
         {
            totalUploadBytes += file.TotalFileSize;
         }

         var remainingUploadSize = totalUploadBytes;

         foreach (var file in patchFileList)
         {
            try
            {

#pragma warning disable PowerShellCodeReviewRule217 // There should be only one output object per line

               // Each bundle gets its own GUID folder on the host, and that folder is also the one
               // later recorded for cleanup.
               var updateFolderLocation = GetHostTempNewFolderLocation(host);

               if (file.Files.Count > 0)
               {
                  var uploadBasePath = file.ParentPath;
                  var remainingBundleSize = remainingUploadSize;
                  foreach (var metadataFile in file.Files)
                  {
                     var metadataFilePath = metadataFile.FullName;
                     // Strips the local base path to leave a relative path, then turns it into URL
                     // form under the host folder.
                     metadataFilePath = metadataFilePath.Replace(uploadBasePath, "");
                     metadataFilePath = metadataFilePath.Replace('\\', '/');

                     updateLocation = UploadLocalFileToHostLocation(
                        metadataFile.FullName, updateFolderLocation + metadataFilePath,
                        username, password, parentTask,
                        ((float)metadataFile.FileSize / totalUploadBytes * 90));

                     // Progress inside a bundle counts down from the bundle-level remainder. The
                     // outer remainder is reduced only once per bundle.
                     remainingBundleSize -= metadataFile.FileSize;
                     UpdatePatchingTaskProgress(parentTask, totalUploadBytes, remainingBundleSize);
                  }
               }

               updateLocation = UploadLocalFileToHostLocation(
                  file.FullName, updateFolderLocation + file.FileName,
                  username, password, parentTask,
                  ((float)file.FileSize / totalUploadBytes * 90));

               // Remove "https://hostname" part
               updateLocation = updateLocation.Substring(updateLocation.IndexOf("/tmp"));

#pragma warning restore PowerShellCodeReviewRule217 // There should be only one output object per line

               // The update and cleanup lists are added to together, so they stay the same length
               // and in the same order.
               uploadsLocationList.Add(updateLocation);
               cleanupLocationList.Add(updateFolderLocation);
            }
            catch (VimException ex)
            {
               parentTask.NonTerminatingErrorList.Add(CreateUploadException(ex, file.FullName, host));
            }

            // Runs even when the upload failed, so progress still advances past a skipped bundle.
            remainingUploadSize -= file.TotalFileSize;
            UpdatePatchingTaskProgress(parentTask, totalUploadBytes, remainingUploadSize);
         }
      }

      /// <summary>
      /// Updates the progress of the provided task, based on the number of bytes remaining to upload, compared to the total bytes to upload.
      /// </summary>
      /// <param name="task">The task to update.</param>
      /// <param name="totalBytes">The total bytes to be uploaded during this task.</param>
      /// <param name="remainingBytes">The remaining bytes to be uploaded.</param>
      private static void UpdatePatchingTaskProgress(ClientSideTask task, long totalBytes, long remainingBytes)
      {
         // Uploading is scaled to 0–90%, leaving the rest for later steps. For example, 200 bytes
         // in total with 50 remaining gives 67.5.
         var progress = (float)Math.Round(((float)(totalBytes - remainingBytes) / totalBytes) * 90, 2);
         ((ClientSideTaskImpl)task).SetPercentComplete(progress);
      }

      /// <summary>
      /// Uploads files from the user's machine to the specified host and returns the bundle id of the uploaded files.
      /// </summary>
      /// <param name="updateFilePath">The source path which must be uploaded.</param>
      /// <param name="repositoryLocation">The destination path to be used on the specified host.</param>
      /// <param name="host">The host where the files will be uploaded.</param>
      /// <param name="username">Username to use if certificate authentication fails.</param>
      /// <param name="password">Password to use if certificate authentication fails.</param>
      /// <returns>The bundle id of the uploaded files.</returns>
      private string UploadFilesAndGetUpdateId(string updateFilePath,
         string repositoryLocation, VMHostInterop host,
         string username, SecureString password)
      {
         string updateId = null;

         var localTempDirectory = Directory.CreateDirectory(GetLocalNewTempFolderLocation());

         ZipHelper.UnzipAllContentsToFolder(updateFilePath, localTempDirectory.FullName);

         try
         {
            var filePathList = FileSystemHelper.GetDirectoryFilePathList(localTempDirectory.FullName);

            foreach (string filePath in filePathList)
            {
               if (filePath.EndsWith("contents.xml"))
               {
                  var xmlDocument = new XmlDocument();
                  xmlDocument.XmlResolver = null;
                  xmlDocument.Load(filePath);

                  var node = xmlDocument.SelectSingleNode("/contents/folder[@name='.']");
                  if (node != null)
                  {
                     var attribute = node.Attributes["bundleID"];
                     if (attribute != null)
                     {
                        // The first contents.xml with a bundleID on its root folder wins, and the
                        // search stops there.
                        updateId = node.Attributes["bundleID"].Value;
                        break;
                     }
                  }
               }
            }
            // An archive with no usable bundleID is rejected before anything is uploaded.
            if (string.IsNullOrEmpty(updateId))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_SystemManagementServiceImpl_UploadFilesAndGetUpdateId_MissingMetadata",
                  ViErrorHandling.ErrorCategory.InvalidArgument, updateFilePath, null, typeof(VimException),
                  ResourceHelper.ResourceService, _client.ConnectionId, updateFilePath);
            }

            foreach (var filePath in filePathList)
            {
               // Mirrors the extracted tree under the host folder with "/" separators. Progress is
               // not reported for these files.
               UploadLocalFileToHostLocation(
                  filePath,
                  filePath.Replace(localTempDirectory.FullName, repositoryLocation).Replace("\\", "/"),
                  username, password, null, 0);
            }
         }
         catch (VimException ex)
         {
            // Wraps the error so it names the patch and the host.
            throw CreateUploadException(ex, updateFilePath, host);
         }
         finally
         {
            // The local extraction folder is always removed, whether the upload succeeded or not.
            FileSystemHelper.DeleteDirectoryAndItsContents(localTempDirectory.FullName);
         }

         return updateId;
      }

      private string UploadLocalFileToHostLocation(string fileLocalPath, string fileTargetPath, string username, SecureString password, ClientSideTaskInterop parentTask, float percentOfParent)
      {
         // Captured before the upload starts, so the callback adds to the progress as it stood
         // when this file began, not to updates made during it.
         var parentTaskPercentComplete = (parentTask != null) ? parentTask.PercentComplete : 0;

         ProgressChangedEventHandler progressCallback = null;

         // No callback is used without a parent task, or when the file's share is under 1%, since
         // the change would not be visible.
         if (parentTask != null && percentOfParent >= 1)
         {
            progressCallback = (sender, e) =>
            {
               // Early and final events are ignored. Completion is set by the caller through
               // UpdatePatchingTaskProgress.
               if (e.ProgressPercentage > 1 && e.ProgressPercentage < 99)
               {
                  // For example, a share of 22.5 at 40% uploaded adds 9 to the starting
                  // percentage.
                  var relativePercentComplete = percentOfParent * (e.ProgressPercentage / 100f);
                  var totalProgress = (float)Math.Round(parentTaskPercentComplete + relativePercentComplete, 2);

                  ((ClientSideTaskImpl)parentTask).SetPercentComplete(totalProgress);
               }
            };
         }

         _client.StorageService.UploadFile(fileLocalPath, fileTargetPath, username, password, progressCallback);

         return fileTargetPath;
      }

      private List<VMHostPatchInterop> GetHostPatchList(string hostId, IEnumerable<HostPatchManagerStatus> statusList)
      {
         var results = new List<VMHostPatchInterop>();

         if (statusList != null)
         {
            foreach (var status in statusList)
            {
               results.Add(new VMHostPatchImpl(hostId, status, _client));
            }
         }

         return results;
      }

      private List<VMHostPatchResultInterop> GetHostPatchResultList(string hostId, IEnumerable<HostPatchManagerStatus> statusList)
      {
         var results = new List<VMHostPatchResultInterop>();

         if (statusList != null)
         {
            foreach (var status in statusList)
            {
               results.Add(new VMHostPatchResultImpl(hostId, status, _client));
            }
         }

         return results;
      }

      /// <summary>
      /// Validates that specified credentials can authenticate successfully against the specified host.
      /// </summary>
      /// <param name="host">Host to check.</param>
      /// <param name="username">Username to check.</param>
      /// <param name="password">Password to check.</param>
      private void TryAccessHostUsingProvidedCredentials(VMHostInterop host, string username, SecureString password)
      {
         var client = WebClientEx.CreateClientWithCredentialAuth(username, password);

         Exception downloadException = null;

         try
         {
#pragma warning disable PowerShellCodeReviewRule115
            // Any failure of this request, not just a rejected login, is reported as an
            // authentication error.
            client.DownloadString(string.Format("https://{0}/folder?dcPath=ha-datacenter", host.Name));
#pragma warning restore PowerShellCodeReviewRule115

         }
         catch (Exception ex)
         {
            downloadException = ex;
         }

         if (downloadException != null)
         {
            throw ExceptionHelper.CreateServerWrapperException(
                  "Client20_SystemManagementServiceImpl_TryAccessHostUsingProvidedCredentials_Error",
                  ViErrorHandling.ErrorCategory.AuthenticationError, host, downloadException, typeof(VimException),
                  ResourceHelper.ResourceService, _client.ConnectionId, host.Name, downloadException.Message);
         }
      }

      /// <summary>
      /// Handles exceptions generated when uploading files to the host.
      /// </summary>
      /// <param name="ex">The exception to handle.</param>
      /// <param name="targetPatch">The patch that could not be uploaded.</param>
      /// <param name="targetHost">The host where the patch could not be uploaded.</param>
      /// <returns>
      /// The exception describing the error we encountered.
      /// </returns>
      private VimException CreateUploadException(VimException ex, string targetPatch, VMHostInterop targetHost)
      {
         return ExceptionHelper.CreateServerWrapperException(
                  "Client20_SystemManagementServiceImpl_ProcessUploadException_UploadFailed",
                  ViErrorHandling.ErrorCategory.InvalidArgument, targetPatch, ex, typeof(VimException),
                  ResourceHelper.ResourceService, _client.ConnectionId, targetPatch, targetHost.Name, ex.Message);
      }

      private static HostPatchManagerStatus[] GetPatchStatusFromXmlResult(string xmlResult)
      {
         var results = new List<HostPatchManagerStatus>();

         var xmlDoc = new XmlDocument();
         xmlDoc.XmlResolver = null;
         xmlDoc.LoadXml(xmlResult);

         var statusItems = xmlDoc.SelectNodes("/esxupdate-response/vib-scan-data");

         foreach (XmlNode statusItem in statusItems)
         {
            var status = new HostPatchManagerStatus();

            status.Id = statusItem.SelectSingleNode("id").InnerText;
            // Each of these elements must exist, because a missing node makes SelectSingleNode
            // return null, and reading InnerText then throws.
            status.Installed = statusItem.SelectSingleNode("pkgstate").InnerText == "installed";
            status.RestartRequired = statusItem.SelectSingleNode("postInstall/rebootRequired").InnerText == "true";
            status.ReconnectRequired = statusItem.SelectSingleNode("postInstall/hostdRestart").InnerText == "true";
            // A patch counts as applicable only when every requirement and dependency is met and
            // there is no conflict or obsolescence in either direction.
            status.Applicable = statusItem.SelectSingleNode("meetsSystemReq").InnerText == "true"
                                && statusItem.SelectSingleNode("pkgDepsMetByHost").InnerText == "true"
                                && statusItem.SelectNodes("requires[providedByHost='false']").Count == 0
                                && statusItem.SelectSingleNode("conflicts/conflictsWithHost").InnerText == "false"
                                && statusItem.SelectSingleNode("obsoletes/obsoletesHost").InnerText == "false"
                                && statusItem.SelectSingleNode("obsoletes/obsoletedByHost").InnerText == "false";

            results.Add(status);
         }

         return results.ToArray();
      }

      /// <summary>
      /// Gets the route for the ESXi host.
      /// </summary>
      /// <param name="vmHostInterop">Host for which we are getting the route config.</param>
      /// <returns>An array of VMHostRoute objects.</returns>
      public VMHostRouteInterop[] GetVMHostRoute(
          VMHostInterop vmHostInterop)
      {
          List<VMHostRouteInterop> vmHostRouteList = new List<VMHostRouteInterop>();
          HostSystem hostSystem = new HostSystem(
              _client.ConnectivityService.ViNetClient,
              InteropHelper.ConvertToMoRef(vmHostInterop.Id));
          hostSystem.UpdateViewData(new string[] { 
              "config.network.routeTableInfo.ipRoute",
              "config.network.routeTableInfo.ipv6Route" });
          // Route ids are built under this per-host owner id.
          string vmHostRouteSubOwnerId = DistinguishedName.AppendRdn(
              _client.ConnectionId, "VMHost", vmHostInterop.Id);

          // IP v4 and v6 routes
          foreach (HostIpRouteEntry ipRouteEntry in
              hostSystem.Config.Network.RouteTableInfo.IpRoute)
          {
              // Each route's id is "network,gateway,prefixLength", so the same route on the same
              // host always gets the same id.
              vmHostRouteList.Add(new VMHostRouteImpl(
                  IPAddress.Parse(ipRouteEntry.Network),
                  IPAddress.Parse(ipRouteEntry.Gateway),
                  IPVersion.IPv4,
                  ipRouteEntry.PrefixLength,
                  vmHostInterop.Id,
                  _client,
                  DistinguishedName.AppendRdn(
                      vmHostRouteSubOwnerId,
                      "VMHostRoute",
                      string.Format("{0},{1},{2}",
                          ipRouteEntry.Network,
                          ipRouteEntry.Gateway,
                          ipRouteEntry.PrefixLength)),
                  vmHostInterop,
                  ipRouteEntry));
          }
          foreach (HostIpRouteEntry ipRouteEntry in
              hostSystem.Config.Network.RouteTableInfo.Ipv6Route)
          {
              vmHostRouteList.Add(new VMHostRouteImpl(
                  IPAddress.Parse(ipRouteEntry.Network),
                  IPAddress.Parse(ipRouteEntry.Gateway),
                  IPVersion.IPv6,
                  ipRouteEntry.PrefixLength,
                  vmHostInterop.Id,
                  _client,
                  DistinguishedName.AppendRdn(
                      vmHostRouteSubOwnerId,
                      "VMHostRoute",
                      string.Format("{0},{1},{2}",
                          ipRouteEntry.Network,
                          ipRouteEntry.Gateway,
                          ipRouteEntry.PrefixLength)),
                  vmHostInterop,
                  ipRouteEntry));
          }
          return vmHostRouteList.ToArray();
      }

      /// <summary>
      /// Creates a new route for the specified host.
      /// </summary>
      /// <param name="vmHostInterop">Host from which we are creating a new route entry.</param>
      /// <param name="destination">Destination IP address.</param>
      /// <param name="gateway">Gateway IP address.</param>
      /// <param name="prefixLength">Prefix length used.</param>
      /// <returns>VMHostRoute Object.</returns>
      public VMHostRouteInterop NewVMHostRoute(VMHostInterop vmHostInterop,
          IPAddress destination, IPAddress gateway, int? prefixLength)
      {
          VMHostRouteInterop vmHostRouteInterop = null;
          HostIpRouteTableConfig routeTableConfig = ModifyHostIPRouteTableConfig(
              "add", destination, gateway, prefixLength, null);
          UpdateVMHostIpRouteTable(routeTableConfig, vmHostInterop.Id);
          // Determine which route to return.
          VMHostRouteInterop[] vmHostRouteInterops = GetVMHostRoute(vmHostInterop);
          foreach (VMHostRouteInterop vmHostRoute in vmHostRouteInterops)
          {
              // Compares addresses as strings. A null prefixLength never equals a route's prefix,
              // so in that case nothing matches.
              if (vmHostRoute.Destination.ToString() == destination.ToString() &&
                  vmHostRoute.Gateway.ToString() == gateway.ToString() &&
                  vmHostRoute.PrefixLength == prefixLength)
              {
                  vmHostRouteInterop = vmHostRoute;
                  break;
              }
          }
          // Returns null when the added route is not found in the refreshed table.
          return vmHostRouteInterop;
      }
   }
}

/*
 * Implements the guest file operations of GuestFileSystem through the vSphere guest file manager.
 * It identifies the VM by its managed object reference and authenticates with the stored guest
 * credentials. The client's error service converts raw server errors under a separate key for each
 * operation. Copying a file checks the destination folder, creates it when force is set and
 * otherwise throws, then asks the server for an upload URL and sends the local file there with an
 * HTTP PUT.
 */
using System;

using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using System.IO;
using FileNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileNotFound;
using FileInfo = System.IO.FileInfo;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest
{
   internal class VixServiceFileSystem : GuestFileSystem
   {
      #region Private fields

      private readonly VimClient _client;
      private readonly VirtualMachineInterop _vm;
      private readonly GuestFileManager _guestFileManager;
      private readonly GuestAuthentication _guestAuthentication;

      #endregion

      #region Constructors..

      public VixServiceFileSystem(
         VimClient client,
         VirtualMachineInterop vm,
         GuestFileManager guestFileManager,
         GuestAuthentication guestAuthentication,
         OSType? osType)
         : base(osType)
      {
         _client = client;
         _guestAuthentication = guestAuthentication;
         _guestFileManager = guestFileManager;
         _vm = vm;
      }

      #endregion

      #region Protected methods

      protected override void MakeDirectoryInGuest(string absolutePath, bool force)
      {
         try
         {
            // force is passed through as the manager's fourth argument; CopyFileFromHostToGuest
            // passes true here when it creates a missing folder.
            _guestFileManager.MakeDirectoryInGuest(
               InteropHelper.ConvertToMoRef(_vm.Id),
               _guestAuthentication,
               absolutePath,
               force);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_VmGuestServiceImpl_CreateDirectoryInGuest_ViError",
               ex);
         }
      }

      protected override void CopyFileFromHostToGuest(string source, string destination, bool force)
      {
         // Keeps the path up to and including its last backslash or slash, whatever the guest OS:
         // "C:\Temp\log.txt" gives "C:\Temp\".
         string destinationFolderPath =
            destination.Substring(0, destination.LastIndexOfAny(new[] { @"\".ToCharArray()[0], "/".ToCharArray()[0] }) +1);

         // Check if this path contains existing directory
         bool resultStatus = DirectoryExistsInGuest(destinationFolderPath);
         if (!resultStatus)
         {
            if (force)
            {
               // Create a directory recursively
               MakeDirectoryInGuest(destinationFolderPath, true);
            }
            else
            {
               // Throw an exception notifying that second option must be allowed for copying the file
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_DestinationDoesNotExist",
                  VimException.ErrorCategory.InvalidOperation,
                  destinationFolderPath,
                  null,
                  typeof(VimException.ViError),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  destinationFolderPath,
                  _vm.Name);
            }            
         }
         // Overwrite is requested only when force is set, so an existing guest file is kept otherwise.
         UploadFileToGuest(source, destination, force);
      }

      protected override bool DirectoryExistsInGuest(string absolutePath)
      {
         try
         {
            // Lists the path from index 0 with at most 2 results and no match pattern, which is
            // enough to tell a single entry from several.
            var guestFile = _guestFileManager.ListFilesInGuest(InteropHelper.ConvertToMoRef(_vm.Id),
                                                               _guestAuthentication,
                                                               absolutePath,
                                                               0,
                                                               2,
                                                               null);
            if (guestFile == null || guestFile.Files == null)
            {
               return false;
            }

            // A single entry counts only if its type is directory, so a single entry of file type
            // gives false; zero or two entries are both taken as an existing directory.
            return guestFile.Files.Length == 1
                      ? guestFile.Files[0].Type == GuestFileType.directory.ToString()
                      : true;
         }
         catch (Exception ex)
         {
            var error = _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_DirectoryExistsInGuest_ViError", ex);
            // A converted file-not-found error means the path is absent and yields false; any
            // other converted error is thrown.
            if(error is FileNotFound)
               return false;

            throw error;
         }
      }
      #endregion

      #region Private methods

      private void UploadFileToGuest(string sourceFilePath, string destinationFilePath, bool force)
      {
         var guestFileAttributes = new GuestFileAttributes();
         // The local file's length is sent to the server before the upload; FileInfo.Length throws
         // FileNotFoundException if the source file does not exist.
         var fileInfo = new FileInfo(sourceFilePath);
         string url;
         try
         {
            url = _guestFileManager.InitiateFileTransferToGuest(
               InteropHelper.ConvertToMoRef(_vm.Id),
               _guestAuthentication,
               destinationFilePath,
               guestFileAttributes,
               fileInfo.Length,
               force);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_UploadFileToGuest_ViError", ex);
         }

         
         // The server may return a URL with * in place of its host; on a vCenter connection the
         // VM's host name replaces it, and otherwise the address of the connected server does.
         if (url.Contains("*"))
         {
            // If the host is VC, replace the * with the Hostname
            var serverName = _client.ConnectivityService.GetApiInfo().ApiType == ViCore.Interop.V1.ApiType.VirtualCenter
                                ? _vm.Host.Name
                                : _client.ConnectivityService.ServerAddress;

            url = url.Replace("*", serverName);
         }
         
         var webClient = new WebClientEx();
         try
         {
            // The file body goes to the returned URL by HTTP PUT; a failure here is converted
            // under a different key from a failure to obtain the URL.
            webClient.UploadFile(url, "PUT", sourceFilePath);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_UploadFileToGuest_UploadError", ex);
         }
      }

      #endregion
   }
}

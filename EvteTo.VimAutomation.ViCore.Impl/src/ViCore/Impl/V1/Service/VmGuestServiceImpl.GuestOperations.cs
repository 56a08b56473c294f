/*
 * Drives a VM's guest through the server's guest operations managers: it lists and probes guest
 * paths, creates and deletes guest files and directories, copies files over HTTP in both
 * directions, runs scripts and reads back their output, and obtains and releases guest
 * credentials. The managers depend on each other: the operations manager must be loaded before the
 * process, auth and file managers can be taken from it, and an authentication object is needed
 * before any guest call. Running a script chains the helpers: a guest temp file is created, the
 * interpreter is started with a command line naming it, the process is polled until it ends, the
 * file is downloaded to a local temp file and read, and both temp files are deleted. Server faults
 * are converted into the library's exception types, while failures during cleanup and directory
 * listing are handed to the error service instead of thrown.
 */
namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Management.Automation;
   using System.Net;
   using System.Security;

   using EvteTo.Vim;
   using EvteTo.VimAutomation.Sdk.Interop.V1;
   using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
   using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
   using EvteTo.VimAutomation.Sdk.Util10;
   using EvteTo.VimAutomation.ViCore.Impl.V1.Security;
   using EvteTo.VimAutomation.ViCore.Interop.V1;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
   using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
   using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
   using EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization;
   using EvteTo.VimAutomation.ViCore.Types.V1.VM.Guest;
   using EvteTo.VimAutomation.ViCore.Util10;

   using ExceptionHelper = EvteTo.VimAutomation.Sdk.Util10.ErrorHandling.ExceptionHelper;
   using FileMode = System.IO.FileMode;
   using FileNotFound = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileNotFound;
   using GuestAuthentication = EvteTo.Vim.GuestAuthentication;
   using GuestAuthManager = EvteTo.Vim.GuestAuthManager;
   using GuestFileAttributes = EvteTo.Vim.GuestFileAttributes;
   using GuestFileInfo = EvteTo.Vim.GuestFileInfo;
   using GuestFileManager = EvteTo.Vim.GuestFileManager;
   using GuestListFileInfo = EvteTo.Vim.GuestListFileInfo;
   using GuestPosixFileAttributes = EvteTo.Vim.GuestPosixFileAttributes;
   using GuestProcessInfo = EvteTo.Vim.GuestProcessInfo;
   using GuestProcessManager = EvteTo.Vim.GuestProcessManager;
   using GuestProgramSpec = EvteTo.Vim.GuestProgramSpec;
   using GuestWindowsFileAttributes = EvteTo.Vim.GuestWindowsFileAttributes;
   using ManagedObjectReference = EvteTo.Vim.ManagedObjectReference;
   using NamePasswordAuthentication = EvteTo.Vim.NamePasswordAuthentication;
   using NotSupported = EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.NotSupported;
   using Pair = Sdk.Util10.Pair<Vim.GuestFileInfo, string>;
   using ScriptType = EvteTo.VimAutomation.ViCore.Types.V1.ScriptType;
   using Thread = System.Threading.Thread;
   using Type = System.Type;
   using VIConvert = Vim.VIConvert;
   using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
   using VirtualMachine = EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine;
   using WebClient = System.Net.WebClient;
   using XmlNode = System.Xml.XmlNode;
   using XmlNodeReader = System.Xml.XmlNodeReader;
   using XmlReader = System.Xml.XmlReader;
   using XmlRootAttribute = System.Xml.Serialization.XmlRootAttribute;
   using XmlSerializer = System.Xml.Serialization.XmlSerializer;
   using FileInfo = System.IO.FileInfo;
   using GuestAuthenticationChallenge = EvteTo.Vim.GuestAuthenticationChallenge;
   using MethodFault = EvteTo.Vim.MethodFault;

   public partial class VmGuestServiceImpl : VmGuestService
   {
      #region Methods

      /// <summary>
      /// Lists one guest directory page by page and queues every entry except '.' and '..',
      /// filtered by the pattern when one is given. Failures do not propagate: a missing directory
      /// and any other listing error are each reported through the error service and the method
      /// returns, leaving entries from earlier pages already in the queue.
      /// </summary>
      private void EnqueueFilesInGuestFolder(string source, string parentPath, WildcardPattern pattern, VirtualMachineInterop vm, GuestAuthentication guestAuthentication, GuestFileManager guestFileManager, Queue<Pair> filesToProcess)
      {
         try
         {
            GuestListFileInfo info;
            // Index of the first entry to ask for; it grows by the count of entries each page
            // returned, so after a page of 100 entries with 40 remaining the next call starts at
            // 100.
            var offset = 0;

            do
            {
               info = guestFileManager.ListFilesInGuest(vm.Id.ConvertToMoRef(), guestAuthentication, source, offset, null, null);

               if (pattern != null)
               {
                  EnqueuePendingFiles(parentPath, info, pattern, filesToProcess);
               }
               else
               {
                  EnqueuePendingFiles(parentPath, info, filesToProcess);
               }

               // The break comes before reading Files.Length, which would throw on a null array;
               // with no entries the offset also could not move forward, so the same page would be
               // requested again.
               if (info.Files == null)
               {
                  break;
               }
               offset += info.Files.Length;
            }
            while (info.Remaining > 0);
         }
         catch (Exception ex)
         {
            // The raw exception is converted first so its fault type can be tested; FileNotFound
            // gets its own message naming the source directory.
            var vimex = _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_EnqueueFilesInGuestFolder_ViError", ex);

            if (vimex is FileNotFound)
            {
               var clientex = ExceptionHelper.CreateClientSideException(
                                              "ViCore_VmGuestServiceImpl_ProcessRoot_DirectoryDoesNotExists",
                                              Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
                                              source,
                                              vimex,
                                              typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                              ResourceHelper.ResourceService,
                                              _client.ConnectionId,
                                              source);

               // The error is handed to the error service instead of being thrown from here, and
               // the return skips the generic listing error below.
               EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(clientex);
               return;
            }

            // Every other listing fault is reported with the source path and the converted fault's
            // message, and the method then ends normally.
            var clientException = ExceptionHelper.CreateClientSideException(
                                                "ViCore_VmGuestServiceImpl_ProcessRoot_CannotListDirectory",
                                                Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
                                                source,
                                                vimex,
                                                typeof(Sdk.Types.V1.ErrorHandling.VimException.ViError),
                                                ResourceHelper.ResourceService,
                                                _client.ConnectionId,
                                                source,
                                                vimex.Message);


            EvteTo.VimAutomation.Sdk.Interop.V1.CoreServiceFactory.CoreService.ErrorService.ProcessError(clientException);
         }
      }

      /// <summary>
      /// Queues each listed entry whose Path matches the wildcard, keeping the directory it was
      /// listed under beside it so a full path can be built later. A null listing or a null Files
      /// array queues nothing. The pattern is used without a null check, which is why the caller
      /// takes the other overload when it has no pattern.
      /// </summary>
      private static void EnqueuePendingFiles(string relativeDirectory, GuestListFileInfo listFileInfo, WildcardPattern pattern, Queue<Pair> filesToProcess)
      {
         if (listFileInfo == null || listFileInfo.Files == null)
         {
            return;
         }

         foreach (var guestFileInfo in listFileInfo.Files)
         {
            // Hard-coded check to ignore '.' and '..'
            if (guestFileInfo.Path == "." || guestFileInfo.Path == ".." || !pattern.IsMatch(guestFileInfo.Path))
            {
               continue;
            }

            filesToProcess.Enqueue(new Pair(guestFileInfo, relativeDirectory));
         }
      }

      /// <summary>
      /// Same as the filtered overload but queues every entry apart from '.' and '..'.
      /// </summary>
      private static void EnqueuePendingFiles(string relativeDirectory, GuestListFileInfo listFileInfo, Queue<Pair> filesToProcess)
      {
         if (listFileInfo == null || listFileInfo.Files == null)
         {
            return;
         }

         foreach (var guestFileInfo in listFileInfo.Files)
         {
            // Hard-coded check to ignore '.' and '..'
            if (guestFileInfo.Path == "." || guestFileInfo.Path == "..")
            {
               continue;
            }

            filesToProcess.Enqueue(new Pair(guestFileInfo, relativeDirectory));
         }
      }

      /// <summary>
      /// Probes a guest path by asking for a single entry starting at index 1; any successful reply
      /// means the path exists, whatever the listing holds.
      /// </summary>
      private bool FileExistsInGuest(VirtualMachineInterop vm, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string directory)
      {
         try
         {
            guestFileManager.ListFilesInGuest(vm.Id.ConvertToMoRef(), guestAuthentication, directory, 1, 1, null);
            return true;
         }
         catch (Exception ex)
         {
            // Only FileNotFound maps to false; every other fault is converted and thrown, so an
            // authentication or tools error is not mistaken for a missing path.
            var vimex = _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_DirectoryExistsInGuest_ViError", ex);

            if (vimex is FileNotFound)
            {
               // the file does not exist
               return false;
            }

            throw vimex;
         }
      }

      /// <summary>
      /// Runs scriptText in the guest with the interpreter for scriptType and returns what the
      /// script wrote, with the ended process's info in processInfo. The temp file is created
      /// before the try, so if creating it fails there is nothing to delete; once it exists, the
      /// finally removes it whether the start, the wait or the download succeeds or throws.
      /// </summary>
      private string RunScriptInGuestCore(VirtualMachineInterop vm, GuestProcessManager guestProcessManager, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string scriptText, ScriptType scriptType, out GuestProcessInfo processInfo)
      {
         string output = null;
         var moRef = vm.Id.ConvertToMoRef();

         var guestTempFile = CreateTempFileInGuest(moRef, guestFileManager, guestAuthentication, "");
         // The command text is built around the guest temp file path, which is the file read back
         // once the process ends.
         var commandText = RunScriptInGuestHelper.GetCommandText(scriptType, scriptText, guestTempFile);
         var programPath = RunScriptInGuestHelper.GetScriptInterpreterPath(scriptType);

         try
         {
            var guestProgramSpec = new GuestProgramSpec() { Arguments = commandText };

            // Stays 0 only if the start throws, and then the method leaves through the throw
            // below, so the wait never polls pid 0.
            long pid = 0;
            guestProgramSpec.ProgramPath = programPath;
            try
            {
               pid = guestProcessManager.StartProgramInGuest(moRef, guestAuthentication, guestProgramSpec);
            }
            catch (Exception ex)
            {
               var exception = _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_RunScriptInGuest_ViError", ex);
               // A failed start is wrapped with a message naming the VM and the script type, with
               // the converted server fault kept as the inner exception.
               throw ExceptionHelper.CreateServerWrapperException("Client20_VmGuestServiceImpl_RunScriptCore_ExeLookupFailed", Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ServiceError, vm, exception, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, vm.Name, scriptType);
            }

            // Blocks until the guest reports an end time, so the output file is read only after
            // the script has finished writing it.
            processInfo = WaitProcessInGuest(guestProcessManager, guestAuthentication, moRef, pid);

            // Output will always be in guestTempFile. Retrieve that file
            output = GetGuestProcessOutput(vm, guestFileManager, guestAuthentication, guestTempFile);
         }
         finally
         {
            // Runs before the return and before any exception leaves, so a guest temp file is not
            // left behind once it was created.
            DeleteFileInGuest(moRef, guestFileManager, guestAuthentication, guestTempFile);
         }

         return output;
      }

      /// <summary>
      /// Downloads the guest file to a fresh local temp file and returns its whole text.
      /// Path.GetTempFileName creates an empty file on disk, so from then on the finally deletes
      /// it; if creating it fails, the throw happens before the try and there is nothing to clean
      /// up.
      /// </summary>
      private string GetGuestProcessOutput(VirtualMachineInterop vm, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string guestTempFile)
      {
         string localTempFile;
         try
         {
            localTempFile = Path.GetTempFileName();
         }
         catch (IOException ex)
         {
            throw ExceptionHelper.CreateClientSideException(
                                                            "Client20_VmGuestServiceImpl_VixGetScriptOutput_GetTempFileNameOnClientError",
                                                            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ServiceError,
                                                            vm,
                                                            ex,
                                                            typeof(VimException),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId,
                                                            vm.Name);
         }

         string output;
         try
         {
            // Overwrites the empty local temp file with the guest file's contents.
            DownloadFileFromGuest(vm, guestFileManager, guestAuthentication, guestTempFile, localTempFile);

            // Read the output of the script
            try
            {
               // File.OpenText decodes the file as UTF-8, and the using block closes it before the
               // finally tries to delete it.
               using (var reader = File.OpenText(localTempFile))
               {
                  output = reader.ReadToEnd();
               }
            }
            catch (IOException ex)
            {
               throw ExceptionHelper.CreateClientSideException(
                                                               "Client20_VmGuestServiceImpl_VixGetScriptOutput_ReadTempFileOnClientError",
                                                               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ServiceError,
                                                               null,
                                                               ex,
                                                               typeof(VimException),
                                                               ResourceHelper.ResourceService,
                                                               _client.ConnectionId,
                                                               localTempFile,
                                                               vm.Name);
            }
         }
         finally
         {
            DeleteLocalTempFile(vm, localTempFile);
         }
         return output;
      }

      /// <summary>
      /// Polls the guest for one pid until its process info carries an end time, then returns that
      /// info. Each poll that finds the process still running sleeps before the next, so there is
      /// no upper bound on the wait; it ends only when the process ends or a call fails. Any
      /// exception inside the loop is converted and thrown.
      /// </summary>
      private GuestProcessInfo WaitProcessInGuest(GuestProcessManager guestProcessManager, GuestAuthentication guestAuthentication, ManagedObjectReference vmMoRef, long pid)
      {
         GuestProcessInfo procInfo;
         do
         {
            try
            {
               //This is a performance tweak since we are repeatedly sending requests to the guest VM.
               //We determined that its best to let the guest response be less responsive than it is
               //if we corner him with too many requests. We will allow for FIVE seconds in between
               //consecutive requests, and NONE for the first request.
               var procInfos = guestProcessManager.ListProcessesInGuest(vmMoRef, guestAuthentication, new[] { pid });
               // The list was asked for one pid, and its first entry is taken as that process.
               procInfo = procInfos[0];
               if (procInfo.EndTime == null)
               {
                  Thread.Sleep(5000); // Wait 5 seconds before retrying
               }
            }
            catch (Exception ex)
            {
               throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_GetProcessOutputInGuest_ViError", ex);
            }
         }
         while (procInfo.EndTime == null);

         return procInfo;
      }

      /// <summary>
      /// Waits up to toolsWaitSeconds for guest operations to become ready, checking once before
      /// any sleep and then after each step of at most five seconds. With 12 the sleeps are 5, 5
      /// and 2 seconds, for four checks in all; with 0 there is a single check and no sleep. A
      /// negative value is rejected as an invalid argument, and a failed last check throws a
      /// timeout error.
      /// </summary>
      private void WaitToolsInGuest(ManagedObjectReference vmMoRef, int toolsWaitSeconds)
      {
         if (toolsWaitSeconds < 0)
         {
            throw Util10.ExceptionHelper.NewInvalidArgument("Client20_VmGuestServiceImpl_WaitProcessInGuest_InvalidToolsWaitSeconds", "toolsWaitSeconds");
         }
         // A fresh view of the VM whose Guest data each readiness check reloads from the server.
         var vm = new Vim.VirtualMachine(_client.ConnectivityService.ViNetClient, vmMoRef);

         // do not wait if tools are okay
         var toolsOK = IsVmToolsReady(vm);

         var totalWait = 0;
         while (totalWait < toolsWaitSeconds && !toolsOK)
         {
            // Never above 5 and never more than the time left, so totalWait lands exactly on
            // toolsWaitSeconds when the loop runs out.
            var waitTime = toolsWaitSeconds - totalWait > 5 ? 5 : toolsWaitSeconds - totalWait;
            if (waitTime > 0)
            {
               Thread.Sleep(waitTime * 1000);
            }
            totalWait += waitTime;
            toolsOK = IsVmToolsReady(vm);
         }

         // Reached with toolsOK false only after the whole budget was spent, or at once when the
         // budget was 0.
         if (!toolsOK)
         {
            throw ExceptionHelper.CreateClientSideException(
                                                            "Client20_VmGuestServiceImpl_WaitProcessInGuest_OperationTimeout",
                                                            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Timeout,
                                                            null,
                                                            null,
                                                            typeof(VimException),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId);
         }
      }

      /// <summary>
      /// Reloads the VM's Guest property and returns GuestOperationsReady when the server reports
      /// it. When that value is absent, a running guest raises a NotSupported error instead of
      /// returning true, and a guest in any other state returns false; with no Guest data at all
      /// the result is also false.
      /// </summary>
      private bool IsVmToolsReady(Vim.VirtualMachine vm)
      {
         var toolsReady = false;

         try
         {
            // Only the Guest property is fetched, which keeps each poll small.
            vm.UpdateViewData(new[] { "Guest" });
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_WaitToolsInGuest_ViError", ex);
         }

         if (vm.Guest != null)
         {
            GuestState guestState;

            var ronToolsReady = vm.Guest.GuestOperationsReady;
            if (ronToolsReady != null)
            {
               toolsReady = vm.Guest.GuestOperationsReady.Value;
            }
            else
            {
               // The server's guest state string is mapped onto the local GuestState enum by name.
               guestState = vm.Guest.GuestState.ConvertEnumNameBased<GuestState>();
               toolsReady = guestState == GuestState.Running;

               if (guestState == GuestState.Running)
               {
                  throw ExceptionHelper.CreateClientSideException(
                                                                  "Client20_VmGuestServiceImpl_WaitProcessInGuest_NotSupported",
                                                                  Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.Timeout,
                                                                  null,
                                                                  null,
                                                                  typeof(NotSupported),
                                                                  ResourceHelper.ResourceService,
                                                                  _client.ConnectionId);
               }
            }
         }

         return toolsReady;
      }

      /// <summary>
      /// Asks the guest to create a temp file with the class's fixed prefix and the given
      /// extension, passing no directory, and returns the guest path it was given. Faults are
      /// converted and thrown.
      /// </summary>
      private string CreateTempFileInGuest(ManagedObjectReference vmMoRef, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string extention)
      {
         try
         {
            return guestFileManager.CreateTemporaryFileInGuest(vmMoRef, guestAuthentication, GUEST_TEMP_FILE_PREFIX, extention, null);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_RunScriptInGuest_ViError", ex);
         }
      }

      /// <summary>
      /// Deletes a guest file; a failure is reported through the error service instead of thrown,
      /// so when called from a finally it does not replace an exception already leaving the method.
      /// </summary>
      private void DeleteFileInGuest(ManagedObjectReference vmMoRef, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string guestFileName)
      {
         try
         {
            guestFileManager.DeleteFileInGuest(vmMoRef, guestAuthentication, guestFileName);
         }
         catch (Exception ex)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(_client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_DeleteFileInGuest_ViError", ex));
         }
      }

      /// <summary>
      /// Deletes the local temp file, reporting an IOException through the error service instead of
      /// throwing it; other exception types from File.Delete are not caught and still propagate.
      /// </summary>
      private void DeleteLocalTempFile(VirtualMachineInterop vm, string localTempFile)
      {
         try
         {
            File.Delete(localTempFile);
         }
         catch (IOException ioex)
         {
            CoreServiceFactory.CoreService.ErrorService.ProcessError(ExceptionHelper.CreateClientSideException(
                                                                                                               "Client20_VmGuestServiceImpl_VixGetScriptOutput_DeleteClientTempFileError",
                                                                                                               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.ServiceError,
                                                                                                               vm,
                                                                                                               ioex,
                                                                                                               typeof(VimException),
                                                                                                               ResourceHelper.ResourceService,
                                                                                                               _client.ConnectionId,
                                                                                                               localTempFile,
                                                                                                               vm.Name));
         }
      }

      /// <summary>
      /// The true flag asks the server to create missing parent directories as well; faults are
      /// converted and thrown.
      /// </summary>
      private void CreateDirectoryInGuest(ManagedObjectReference vmMoRef, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string directory)
      {
         try
         {
            guestFileManager.MakeDirectoryInGuest(vmMoRef, guestAuthentication, directory, true);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_CreateDirectoryInGuest_ViError", ex);
         }
      }

      /// <summary>
      /// Gets a download URL for the guest file from the server and fetches it into
      /// destinationFilePath, trying the HTTP download up to three times. A failure to start the
      /// transfer is converted and thrown at once, with no retry.
      /// </summary>
      private void DownloadFileFromGuest(VirtualMachineInterop vm, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string sourceFilePath, string destinationFilePath)
      {
         FileTransferInformation fti;
         try
         {
            fti = guestFileManager.InitiateFileTransferFromGuest(vm.Id.ConvertToMoRef(), guestAuthentication, sourceFilePath);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_RunScriptInGuest_ViError", ex);
         }


         var url = fti.Url;

         // The transfer URL may hold a '*' in place of the host,
         // so we need to replace it with the host name
         if (url.Contains("*"))
         {
            // On a vCenter connection the VM's host name is put into the URL; on any other
            // connection the server address the client connected to is used.
            var hostName = _client.ConnectivityService.GetApiInfo().ApiType == ApiType.VirtualCenter ? ((VirtualMachine)vm).Host.Name : _client.ConnectivityService.ServerAddress;

            url = Util10Ps.CommonUtil.NormalizeDeviceUrl(url, hostName);
         }

         var webClient = new WebClientEx();
         // Each failure lowers the counter and the third failure brings it to 0 and throws, so the
         // download runs at most three times; the >= 0 loop bound never ends the loop itself.
         var retryNumber = 3;
         var success = false;

         while (!success && retryNumber >= 0)
         {
            try
            {
               webClient.DownloadFile(url, destinationFilePath);
               success = true;
            }
            catch (Exception ex)
            {
               retryNumber--;
               if (retryNumber <= 0)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_DownloadFileFromGuest_DownloadError", ex);
               }
            }
         }
      }

      /// <summary>
      /// Asks the server for an upload URL sized to the local file, with the given guest attributes
      /// and overwrite flag, then PUTs the file there. FileInfo.Length is read outside the try, so
      /// a missing local file surfaces as FileNotFoundException rather than a converted server
      /// fault.
      /// </summary>
      private void UploadFileToGuest(VirtualMachineInterop vm, GuestFileManager guestFileManager, GuestAuthentication guestAuthentication, string sourceFilePath, string destinationFilePath, GuestFileAttributes fileAttributes, bool force)
      {
         var sourceFileInfo = new FileInfo(sourceFilePath);

         string url;
         try
         {
            // Initiate file upload
            url = guestFileManager.InitiateFileTransferToGuest(vm.Id.ConvertToMoRef(), guestAuthentication, destinationFilePath, fileAttributes, sourceFileInfo.Length, force);
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_UploadFileToGuest_ViError", ex);
         }

         // The transfer URL may hold a '*' in place of the host,
         // so we need to replace it with the host name
         if (url.Contains("*"))
         {
            // On a vCenter connection the VM's host name replaces every '*'; otherwise the server
            // address of the connection does.
            var hostName = _client.ConnectivityService.GetApiInfo().ApiType == ApiType.VirtualCenter ? ((VirtualMachine)vm).Host.Name : _client.ConnectivityService.ServerAddress;

            url = url.Replace("*", hostName);
         }

         var webClient = new WebClientEx();
         // With retryNumber starting at 1, a failed upload throws only once the counter has
         // reached 0. The counter drops after each probe PUT below, whether the probe succeeds or
         // fails with a WebException, so the upload is tried at most twice.
         var retryNumber = 1;
         var success = false;

         while (!success && retryNumber >= 0)
         {
            try
            {
               // The file is sent with PUT as the server's upload URL expects.
               webClient.UploadFile(url, "PUT", sourceFilePath);
               success = true;
            }
            catch (Exception ex)
            {
               if (retryNumber <= 0)
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_UploadFileToGuest_UploadError", ex);
               }
            }

            // After a failed upload a short probe PUT is sent; only a WebException from it is
            // caught, so any other probe failure leaves the method unconverted.
            if (!success)
            {
               try
               {
                  // doing a benign operation to check if host is able to enter PUT handler...
                  webClient.UploadString(url, "PUT", "xyz");
                  retryNumber--;
               }
               catch (WebException)
               {
                  retryNumber--;
               }
            }
         }
      }

      /// <summary>
      /// Picks guest file attributes for a script: Windows gets Windows attributes with ReadOnly
      /// cleared, Linux gets POSIX attributes with the permissions value below, and any other OS
      /// type gets base attributes with nothing set.
      /// </summary>
      private static GuestFileAttributes GetGuestScriptAttributesForExecution(OSType osType)
      {
         var attributes = new GuestFileAttributes();
         if (osType == OSType.Windows)
         {
            attributes = new GuestWindowsFileAttributes() { ReadOnly = false };
         }
         else if (osType == OSType.Linux)
         {
            attributes = new GuestPosixFileAttributes() { Permissions = 544 };
         }

         return attributes;
      }

      /// <summary>
      /// Chooses the guest credentials: with a null or empty user name, an SSPI handshake through
      /// SspiHelper produces them; otherwise a name-password object is built, with the SecureString
      /// turned into a plain string because that object's Password field is a string.
      /// </summary>
      private GuestAuthentication GetGuestAuthentication(string guestUserName, SecureString guestPassword, GuestAuthManager guestAuthManager, ManagedObjectReference vmMoRef)
      {
         GuestAuthentication guestAuthentication;
         if (string.IsNullOrEmpty(guestUserName))
         {
            guestAuthentication = GetSSPIGuestAuthentication(vmMoRef, guestAuthManager);
         }
         else
         {
            guestAuthentication = new NamePasswordAuthentication() { Username = guestUserName, Password = guestPassword.ConvertSecureStringToString() };
         }

         return guestAuthentication;
      }

      private void ReleaseGuestAuthentication(GuestAuthManager guestAuthManager, ManagedObjectReference vmMoRef, GuestAuthentication guestAuthentication)
      {
         // Only credentials that are not a name and password, such as those returned by the SSPI
         // exchange, are released; a release fault is reported through the error service instead
         // of thrown.
         if (!(guestAuthentication is NamePasswordAuthentication))
         {
            try
            {
               guestAuthManager.ReleaseCredentialsInGuest(vmMoRef, guestAuthentication);
            }
            catch (Exception ex)
            {
               CoreServiceFactory.CoreService.ErrorService.ProcessError(_client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_ReleaseGuestauthentication_ViError", ex));
            }
         }
      }

      /// <summary>
      /// Runs an SSPI handshake with the guest. Each round the helper builds a client token from
      /// the last server token (none on the first round), the token is sent base64-encoded with the
      /// session id from the last challenge, and the server either grants credentials or answers
      /// with a GuestAuthenticationChallenge carrying its next token. Any fault other than such a
      /// challenge is converted and thrown.
      /// </summary>
      private GuestAuthentication GetSSPIGuestAuthentication(ManagedObjectReference vmMoRef, GuestAuthManager authManager)
      {
         GuestAuthentication auth = null;
         var sspiHelper = new SspiHelper();
         var continueNeeded = true;
         var retry = true;
         byte[] clientToken;
         byte[] securityToken = null;
         long? sessionId = null;
         // Ends only when the helper reports no further step and the last acquire call was not
         // challenged; a success while continueNeeded is still true sends one more token.
         while (continueNeeded || retry)
         {
            sspiHelper.InitializeSecurityContext(out clientToken, securityToken, out continueNeeded);
            var base64Token = Convert.ToBase64String(clientToken);
            var sspiAuth = new SSPIAuthentication { SspiToken = base64Token };
            try
            {
               // sessionId is null on the first call and afterwards carries the id from the last
               // challenge, tying each call to the same exchange.
               auth = authManager.AcquireCredentialsInGuest(vmMoRef, sspiAuth, sessionId);
               retry = false;
            }
            catch (Vim.VimException ex)
            {
               var methodFault = ex.MethodFault;
               // When the fault could not be mapped, the SOAP detail is read by hand: the first
               // child of the detail element is deserialized as a challenge under its own element
               // name in the urn:vim25 namespace, with SSPIAuthentication registered as an extra
               // type so the nested ServerChallenge can be read.
               if (methodFault == null && ex.InnerException is System.Web.Services.Protocols.SoapException)
               {
                  //workaround to get the methodFault when there is no matching vim dll for our hosts
                  var soapException = (System.Web.Services.Protocols.SoapException)ex.InnerException;
                  var detailNode = soapException.Detail.FirstChild;
                  var vimReader = new XmlNodeReader(detailNode);
                  var templateGAC = new GuestAuthenticationChallenge();
                  var templateSspi = new SSPIAuthentication();
                  var xmlRootAttr = new XmlRootAttribute(detailNode.LocalName);
                  xmlRootAttr.Namespace = "urn:vim25";
                  var ser = new XmlSerializer(VIConvert.ToVim50(templateGAC).GetType(), null, new Type[] { VIConvert.ToVim50(templateSspi).GetType() }, xmlRootAttr, xmlRootAttr.Namespace);
                  try
                  {
                     //use ToVim() instead of ToVim50() -- the version does not matter here. ToVim50() only covert the attributes
                     //introduced in that version, the return value of ToVim50 is not ManagedObject.
                     methodFault = VIConvert.ToVim(ser.Deserialize(vimReader)) as MethodFault;
                  }
                  catch (InvalidOperationException)
                  {
                     // An unreadable detail leaves methodFault null, which falls through to the
                     // converted rethrow below.
                     methodFault = null;
                  }
               }
               if (methodFault != null && methodFault is GuestAuthenticationChallenge)
               {
                  // The server challenge is taken to be SSPI; a challenge of another type would
                  // fail this cast with InvalidCastException.
                  var sspiChallenge = (SSPIAuthentication)((GuestAuthenticationChallenge)methodFault).ServerChallenge;
                  var serverToken = sspiChallenge.SspiToken;
                  // The server's token is decoded for the next InitializeSecurityContext call, and
                  // retry keeps the loop going even if the helper reported no further step.
                  securityToken = Convert.FromBase64String(serverToken);
                  sessionId = ((GuestAuthenticationChallenge)methodFault).SessionID;
                  retry = true;
               }
               else
               {
                  throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_GetGuestAuthentication_ViError", ex);
               }
            }
         }

         return auth;
      }

      /// <summary>
      /// Checks the server API version against 5.0, then builds the guest operations manager from
      /// the service content and loads its properties. The process, auth and file manager lookups
      /// read references from this loaded view, so it has to be called before them.
      /// </summary>
      private GuestOperationsManager TryGetGuestOperationsManager()
      {
         //Check api version for support
         _client.ConnectivityService.TryValidateApiVersionSupported(5, 0);

         var vimClient  = _client.ConnectivityService.ViNetClient;
         // A null reference means the server's service content offers no guest operations manager,
         // which is reported as a not-found error.
         var guestOperationsManagerMoRef = vimClient.ServiceContent.GuestOperationsManager;
         if (guestOperationsManagerMoRef == null)
         {
            throw ExceptionHelper.CreateClientSideException(
                                                            "Client20_VmGuestServiceImpl_TryGetGuestOperationsManager_NotFound",
                                                            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
                                                            null,
                                                            null,
                                                            typeof(VimException),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId);
         }

         var guestOperationsManager = new GuestOperationsManager(vimClient, guestOperationsManagerMoRef);

         try
         {
            // Loading the view fills the ProcessManager, AuthManager and FileManager references; a
            // failure here is converted and thrown.
            guestOperationsManager.UpdateViewData();
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VmGuestServiceImpl_TryGetGuestProcessManager_ViError", ex);
         }

         return guestOperationsManager;
      }

      /// <summary>
      /// Wraps the ProcessManager reference from the loaded operations manager, reusing its client;
      /// throws a not-found error when the server reports none.
      /// </summary>
      private GuestProcessManager TryGetGuestProcessManager(GuestOperationsManager guestOperationsManager)
      {
         var guestProcessManagerMoRef = guestOperationsManager.ProcessManager;

         if (guestProcessManagerMoRef == null)
         {
            throw ExceptionHelper.CreateClientSideException(
                                                            "Client20_VmGuestServiceImpl_TryGetGuestProcessManager_NotFound",
                                                            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
                                                            null,
                                                            null,
                                                            typeof(VimException),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId);
         }

         var guestProcessManager = new GuestProcessManager(guestOperationsManager.Client, guestProcessManagerMoRef);

         return guestProcessManager;
      }


      /// <summary>
      /// Wraps the AuthManager reference from the loaded operations manager, reusing its client;
      /// throws a not-found error when the server reports none.
      /// </summary>
      private GuestAuthManager TryGetGuestAuthManager(GuestOperationsManager guestOperationsManager)
      {
         var guestAuthManagerMoRef = guestOperationsManager.AuthManager;

         if (guestAuthManagerMoRef == null)
         {
            throw ExceptionHelper.CreateClientSideException(
                                                            "Client20_VmGuestServiceImpl_TryGetGuestAuthManager_NotFound",
                                                            Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
                                                            null,
                                                            null,
                                                            typeof(VimException),
                                                            ResourceHelper.ResourceService,
                                                            _client.ConnectionId);
         }

         var guestAuthManager = new GuestAuthManager(guestOperationsManager.Client, guestAuthManagerMoRef);

         return guestAuthManager;
      }

      /// <summary>
      /// Wraps the FileManager reference from the loaded operations manager, reusing its client;
      /// throws a not-found error when the server reports none.
      /// </summary>
      private GuestFileManager TryGetGuestFileManager(GuestOperationsManager guestOperationsManager)
      {
         var guestFileManagerMoRef = guestOperationsManager.FileManager;

         if (guestFileManagerMoRef == null)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_VmGuestServiceImpl_TryGetGuestFileManager_NotFound",
               Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory.NotFound,
               null,
               null,
               typeof(VimException),
               ResourceHelper.ResourceService,
               _client.ConnectionId);
         }

         var guestFileManager = new GuestFileManager(guestOperationsManager.Client, guestFileManagerMoRef);

         return guestFileManager;
      }

      private static void TryValidateGuestCredentials(string guestUser)
      {
         //the password could be null, but the username could not be null or empty

         if (string.IsNullOrEmpty(guestUser))
         {
            throw Util10.ExceptionHelper.NewInvalidArgument("Client20_VmGuestServiceImpl_TryValidateGuestCredentials_NoUserName", "guestUser");
         }
      }

      #endregion
   }
}

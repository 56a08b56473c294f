using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.VM.Guest;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Encapsulates all the functionality associtated with executing a script inside a guest.
   /// </summary>
   internal class RunScriptInGuestHelper
   {
      #region constants

      /// <summary>
      /// The default path separator. 
      /// </summary>
      internal const string PATH_SEPARATOR = "\\";
      /// <summary>
      /// The alternate path separator (this one is supported by the VM Guest VIX API). 
      /// </summary>
      internal const string ALTERNATE_PATH_SEPARATOR = "/";

      #endregion constants

      #region fields

      /// <summary>
      /// The VM to run the script inside.
      /// </summary>
      private readonly EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop _vm;
      /// <summary>
      /// The guest of the VM, retrieved on first use.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Interop.V1.VM.Guest.VMGuestInterop _vmGuest;
      /// <summary>
      /// The script text
      /// </summary>
      private string _scriptText;
      /// <summary>
      /// Name of the user to login on the guest OS of the VM.
      /// </summary>
      private readonly string _guestUserName;
      /// <summary>
      /// Password of the user to login on the guest OS of the VM.
      /// </summary>
      private readonly SecureString _guestPassword;
      /// <summary>
      /// Seconds to wait for the vmtools.
      /// </summary>
      private readonly int _toolsWaitSeconds;
      /// <summary>
      /// The client object.
      /// </summary>
      private readonly VimClient _client;
      /// <summary>
      /// Declare the helper object that encapsulates all the VIX reference and calls.
      /// </summary>
      private VixHelper _vixHelper;
      /// <summary>
      /// The type of the script.
      /// </summary>
      private ScriptType _scriptType;
      /// <summary>
      /// The return result of executing the script.
      /// </summary>
      private int? _scriptExitCode;

      #endregion fields

      #region constructors

      /// <summary>
      /// Constructs an instance of the helper class with the following data.
      /// </summary>
      /// <param name="vm">The VM to connect to.</param>
      /// <param name="hostUserName">The name of the user to login on the host.</param>
      /// <param name="hostPassword">The password of the user to login on the host.</param>
      /// <param name="guestUserName">The name of the user to login in the guest OS of the VM.</param>
      /// <param name="guestPassword">The password of the user to login in the guest OS of the VM.</param>
      /// <param name="toolsWaitSeconds">The time in seconds to wait for the guest OS of the VM before failing.</param>
      /// <param name="client">The client the object will be associated with.</param>
      public RunScriptInGuestHelper(EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop vm, string hostUserName, SecureString hostPassword, string guestUserName, SecureString guestPassword, int toolsWaitSeconds, VimClient client)
      {
         _vm = vm;
         _guestUserName = guestUserName;
         _guestPassword = guestPassword;
         _toolsWaitSeconds = toolsWaitSeconds;
         _client = client;

         _vixHelper = new VixHelper(vm, hostUserName, hostPassword);
      }

      #endregion constructors

      #region-- Core functionality --

      /// <summary>
      /// Runs a custom script inside the guest of the running VM by encapsulating the functionality
      /// of the VIX compatibility libraries.
      /// </summary>
      /// <param name="scriptText">The text of the custom script to be run.</param>
      /// <param name="scriptType">The type of the script</param>
      public object RunScriptInGuest(string scriptText, ScriptType scriptType)
      {
         // setting scriptType
         _scriptType = scriptType;
         // setting scriptText
         _scriptText = scriptText;
         VixCOM.IHost vixHost = null;
         try
         {
            // login on the host with supplied credentials
            vixHost = _vixHelper.LoginOnHost();
            // VIX core functionality
            string result = RunVixCore(vixHost);
            // create VMScriptResultImpl
            VMScriptResultImpl scriptResultImpl = new VMScriptResultImpl(MoServiceImpl.CreateSmartLazyMo<EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop>(_vm.Uid), _scriptExitCode.Value, result);
            return scriptResultImpl;
         }
         finally
         {
            // note: LoginOnHost and OpenVm return new objects on the first run but return
            // cached objects on all subsequent operations so Disconnect() must be called only once. 
            // Calling: System.Runtime.InteropServices.Marshal.ReleaseComObject(vixHost) on the raw VIX
            // DLL is not allowed.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // vixHost stays null if LoginOnHost threw, so Disconnect is skipped in that case.
            if (vixHost != null)
               vixHost.Disconnect();

            vixHost = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
         }
      }

      /// <summary>
      /// Runs a custom script file inside the guest of the running VM by encapsulating the functionality
      /// of the VIX compatibility libraries.
      /// </summary>
      /// <param name="scriptFile">The full path to the custom script file to be run.</param>
      /// <param name="scriptParamList">List of paramaters to pass to the script</param>
      public string RunScriptFileInGuest(string scriptFile, string[] scriptParamList)
      {
         string resultScript = null;

         // lock this access since the viXlib library is apartment model
         // created, and this function could be called on differenct threads.
         lock (vixLock)
         {
            // login on the host with supplied credentials
            VixCOM.IHost vixHost = _vixHelper.LoginOnHost();
            try
            {
               //// open connection to the VM
               VixCOM.IVM vixVm = _vixHelper.OpenVm(vixHost);
               // wait until the VM got the VMTools operational
               _vixHelper.WaitForTools(vixVm, _toolsWaitSeconds);

               // login in the guest and run the script
               string loginjobName = String.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyGuestFile_ActionTitleLoginInGuest, _vm.Name);
               // The guest login happens here. CopyScriptAndExecuteInGuestCore performs the
               // matching logout in its finally block.
               _vixHelper.WaitForJob(vixVm.LoginInGuest(_guestUserName, CommonUtil.ConvertSecureStringToString(_guestPassword), 0, null), loginjobName);
               resultScript = CopyScriptAndExecuteInGuestCore(vixVm, scriptFile, scriptParamList);
            }
            catch (VimException vEx)
            {
               // report the error and go on
               CoreServiceFactory.CoreService.ErrorService.ProcessError(vEx);
            }
            finally
            {
               // note: LoginOnHost and OpenVm return new objects on the first run but return
               // cached objects on all subsequent operations so Disconnect() must be called only once. 
               // Calling: System.Runtime.InteropServices.Marshal.ReleaseComObject(vixHost) on the raw VIX
               // DLL is not allowed.
               GC.Collect();
               GC.WaitForPendingFinalizers();

               vixHost.Disconnect();
               vixHost = null;
               // After this method runs, the instance has no VIX helper left, so any later call on
               // the same instance will fail.
               _vixHelper = null;

               GC.Collect();
               GC.WaitForPendingFinalizers();
            }
         }
         return resultScript;
      }

      /// <summary>
      /// Copy a file from the host to the guest and vice-versa
      /// by encapsulating the functionality of the VIX compatibility libraries.
      /// </summary>
      /// <param name="source">The path to the file to be copied</param>
      /// <param name="destination">The destination path where the file to be copied to</param>
      /// <param name="force">If true - create the destination folders, if they do not exist</param>
      /// <param name="copyFromGuest">If true - copy from guest to the host, else - from the host to the guest</param>
      public void CopyGuestFile(string source, string destination, bool force, bool copyFromGuest)
      {
         // login on the host with supplied credentials
         VixCOM.IHost vixHost = _vixHelper.LoginOnHost();
         try
         {
            // VIX core functionality
            CopyGuestFileCore(vixHost, source, destination, force, copyFromGuest);
         }
         finally
         {
            // note: LoginOnHost and OpenVm return new objects on the first run but return
            // cached objects on all subsequent operations so Disconnect() must be called only once. 
            // Calling: System.Runtime.InteropServices.Marshal.ReleaseComObject(vixHost) on the raw VIX
            // DLL is not allowed.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            vixHost.Disconnect();
            vixHost = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
         }
      }

      /// <summary>
      /// Builds the command text and the script type used to execute a script file in the guest.
      /// </summary>
      /// <param name="scriptFile">The path of the script file in the guest.</param>
      /// <param name="scriptParamList">The parameters to pass to the script.</param>
      /// <param name="osType">The type of the guest OS.</param>
      /// <param name="scriptText">The resulting command text.</param>
      /// <param name="scriptType">The resulting script type.</param>
      internal static void GetCommandForScriptFileExecution(string scriptFile, string[] scriptParamList,
         EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType osType, out string scriptText,
         out ScriptType scriptType)
      {
         scriptText = scriptFile;
         // These defaults apply to any OS type other than Windows or Linux: the path is run
         // unquoted as a Bat script.
         scriptType = ScriptType.Bat;

         if (osType == EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Windows)
         {
            // The path is quoted so that a script path containing spaces stays one cmd token.
            scriptText = string.Format("\"{0}\"", scriptFile);

            // determine the interpreter by the file extension
            if (Path.GetExtension(scriptFile).ToLower() == ".bat")
               scriptType = ScriptType.Bat;
            else if (Path.GetExtension(scriptFile).ToLower() == ".ps1")
               scriptType = ScriptType.Powershell;
            else
               scriptType = ScriptType.Bat;
         }
         else if (osType == EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Linux)
         {
            scriptType = ScriptType.Bash;
            // add command to remove invisible caracters from the end of each line for windows generated script for linux
            scriptText = string.Format("sed -i 's/\\r$//g' {0} ; chmod u+x {0} ; {0}", scriptFile);
         }

         // append given parameters
         if (scriptParamList != null)
         {
            foreach (string scriptParam in scriptParamList)
            {
               // Empty parameters and parameters with spaces are quoted so each stays one
               // argument. For example, { "a b", "", "c" } appends  "a b" "" c.
               if (String.IsNullOrEmpty(scriptParam) || scriptParam.Contains(" "))
                  scriptText = scriptText + string.Format(@" ""{0}""", scriptParam);
               else
                  scriptText = scriptText + String.Format(@" {0}", scriptParam);
            }
         }
      }

      /// <summary>
      /// Gets the path of the interpreter for the given script type.
      /// </summary>
      /// <param name="scriptType">The type of the script.</param>
      /// <returns>The interpreter path.</returns>
      internal static string GetScriptInterpreterPath(ScriptType scriptType)
      {
         // A script type not listed below yields an empty interpreter path.
         string scriptInterpreterPath = "";
         switch (scriptType)
         {
            case ScriptType.Powershell:
               // PowerShell also runs through cmd.exe, because GetCommandText builds a "/C
               // powershell ..." line for it.
               scriptInterpreterPath = "cmd.exe";
               break;
            case ScriptType.Bat:
               scriptInterpreterPath = "cmd.exe";
               break;
            case ScriptType.Bash:
               scriptInterpreterPath = "/bin/bash";
               break;
         }
         return scriptInterpreterPath;
      }

      /// <summary>
      /// Get the command text
      /// </summary>
      /// <param name="scriptType">The type of the script.</param>
      /// <param name="commandText">The script text.</param>
      /// <param name="tempFilePathGuest">The guest file the output is redirected to.</param>
      /// <returns>The parameters for the interpreter.</returns>
      internal static string GetCommandText(ScriptType scriptType, string commandText, string tempFilePathGuest)
      {
         string scriptCommand = string.Empty;
         // We need different command lines for powershell and cmd.exe due to the way the OS
         // processes the command lines.
         if (scriptType == ScriptType.Powershell)
         {
            // The script is wrapped in a single-quoted '& { ... }' block, so single quotes inside
            // it are doubled to stay literal, and double quotes are backslash-escaped for the
            // command line of the inner powershell.exe. For example, echo 'hi' becomes echo
            // ''hi''. Output goes to the guest temp file, and "exit $lastexitcode" passes the
            // inner exit code back to the caller.
            string powershellcmd = string.Format(@"powershell.exe -OutputFormat text -NonInteractive -Command '& {{{0}}}' > ""{1}""; exit $lastexitcode",
               commandText.Replace("'", "''").Replace(@"\""", @"\\""").Replace(@"""", @"\"""), tempFilePathGuest);
            // The whole inner command is sent as base64 of its UTF-16LE bytes, the encoding
            // -EncodedCommand expects. This keeps cmd.exe from reinterpreting quotes, ampersands
            // or redirections in the script text. That is why PowerShell scripts are started
            // through cmd.exe and not directly.
            scriptCommand = string.Format(@"/C powershell -NonInteractive -EncodedCommand {0}", Convert.ToBase64String(Encoding.Unicode.GetBytes(powershellcmd)));
         }
         else if (scriptType == ScriptType.Bash)
         {
            // Windows line breaks become command separators, so a multi-line script fits into the
            // single -c argument.
            commandText = commandText.Replace("\r\n", " ; ");
            // The outer bash redirects stdout and stderr of an inner "bash -c" into the temp file.
            // Escaped quotes (\") are first turned into '"', and the remaining double quotes are
            // then escaped for both quoting levels. This order matters, because the reverse order
            // would re-escape the output of the first replacement.
            scriptCommand = string.Format(@"-c ""bash > {1} 2>&1 -c \""{0}\""""", commandText.Replace("\\\"", "'\"'").Replace("\"", "\\\\\\\""), tempFilePathGuest);
         }
         // ScriptType.Bat
         else if (scriptType == ScriptType.Bat)
         {
            // CRLF is replaced before the lone LF so that no stray CR is left behind. For example,
            // "a\r\nb\nc" becomes "a & b & c", which runs as one cmd line.
            commandText = commandText.Replace("\r\n", " & ");
            commandText = commandText.Replace("\n", " & "); // replace all leftover "\n" as Linux only uses "\n" and not "\r\n"
            commandText = @"""" + commandText + @"""";
            // With /s, cmd strips only the first and last quote of the command, so the quotes
            // added above protect the joined command line. The inner cmd's stdout and stderr both
            // go to the guest temp file that is read back later.
            scriptCommand = string.Format(@"/s /c cmd >{1} 2>&1 /s /c {0}", commandText, tempFilePathGuest);
         }

         return scriptCommand;
      }

      /// <summary>
      /// Get the copy destination
      /// </summary>
      /// <param name="source">The source file.</param>
      /// <param name="destination">The requested destination.</param>
      /// <param name="force">If true - missing folders are created.</param>
      /// <param name="connectionId">The id of the connection, used for errors.</param>
      /// <returns>The full destination path.</returns>
      internal static string GetCopyDestination(string source, string destination, bool force, string connectionId)
      {
         string folderDestination = destination;
         // The same DirectoryInfo serves both the folder check and the parent check below.
         DirectoryInfo destinationFolderInfoHost = new DirectoryInfo(destination);

         // check if we need to copy to a file or directory on the host
         if (destination.EndsWith("\\") || destination.EndsWith("/"))
         {
            // A trailing separator marks the destination as a folder, and the source file name is
            // appended. For example, C:\out\ and a.txt give C:\out\a.txt.
            folderDestination = string.Format(@"{0}{1}", destination, Path.GetFileName(source));

            // if no such directory - throw exception
            if (!destinationFolderInfoHost.Exists)
            {
               if (force)
               {
                  // create folder if it doesn't exist
                  destinationFolderInfoHost.Create();
               }
               else
               {
                  throw ExceptionHelper.CreateClientSideException("Client20_VmGuestServiceImpl_CopyFileFromGuestToHost_DestinationDoesNotExist",
                        ErrorCategory.FileOrDirectoryNotFound,
                        destination,
                        null,
                        typeof(VimException),
                        ResourceHelper.ResourceService,
                        connectionId,
                        destination);
               }
            }
         }
         else
         {
            if (destinationFolderInfoHost.Exists)
            {
               // An existing folder given without a trailing separator also receives the source
               // file name.
               folderDestination = string.Format(@"{0}\{1}", destination, Path.GetFileName(source));
            }
            else
            {
               // Here the destination is taken as a file path, so only its parent folder must
               // exist, or be created when force is set.
               if (!destinationFolderInfoHost.Parent.Exists)
               {
                  if (force)
                  {
                     // create folder if it doesn't exist
                     destinationFolderInfoHost.Parent.Create();
                  }
                  else
                  {
                     throw ExceptionHelper.CreateClientSideException("Client20_VmGuestServiceImpl_CopyFileFromGuestToHost_DestinationDoesNotExist",
                         ErrorCategory.FileOrDirectoryNotFound,
                         destinationFolderInfoHost.Parent.FullName,
                         null,
                         typeof(VimException),
                         ResourceHelper.ResourceService,
                         connectionId,
                         destinationFolderInfoHost.Parent.FullName);
                  }
               }
            }
         }
         return folderDestination;
      }

      #endregion core functionality

      #region private functionality

      /// <summary>
      /// Performs the VIX core functionality (requires existing VIX connection). 
      /// The basic functionality of the VIX API is handled in this method
      /// </summary>
      /// <param name="vixHost">The connected VIX host.</param>
      /// <returns>Script output</returns>
      private string RunVixCore(VixCOM.IHost vixHost)
      {
         // open connection to the VM
         VixCOM.IVM vixVm = _vixHelper.OpenVm(vixHost);
         // wait until the VM got the VMTools operational
         _vixHelper.WaitForTools(vixVm, _toolsWaitSeconds);

         // process and return the result:
         return VixLoginRunCoreLogout(_scriptText, _scriptType, _vm, vixVm, _guestUserName, _guestPassword);
      }

      /// <summary>
      /// Logs in the guest, runs the script, collects its output and logs out.
      /// </summary>
      /// <param name="scriptText">The script text.</param>
      /// <param name="scriptType">The type of the script.</param>
      /// <param name="vm">The VM object.</param>
      /// <param name="vixVm">The VIX COM object.</param>
      /// <param name="userName">The guest user name.</param>
      /// <param name="password">The guest password.</param>
      /// <returns>Script output</returns>
      private string VixLoginRunCoreLogout(string scriptText, ScriptType scriptType, EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine vm, 
         VixCOM.IVM vixVm, string userName, SecureString password)
      {
         // login
         string jobMessage = String.Format(Resources.Strings.Client20_VmGuestServiceImpl_VixRunScriptCore_ActionTitleLoginInGuest, vm.Name);
         // Steps run in this order: login, create the guest temp file, run, copy the output back
         // (which also deletes the temp files), then logout. The output file must exist before the
         // command that redirects into it is built.
         _vixHelper.WaitForJob(vixVm.LoginInGuest(userName, CommonUtil.ConvertSecureStringToString(password), 0, null), jobMessage);
         // get temp file path
         string tempFilePathGuest = (string)VixGetTempFilePathGuest(vixVm, vm);
         // run given script
         _scriptExitCode = RunScriptCore(GetScriptInterpreterPath(scriptType), scriptType, GetCommandText(scriptType, scriptText, tempFilePathGuest), vixVm, vm);
         // get script output
         string result = VixGetScriptOutput(vm, vixVm, tempFilePathGuest);
         // logout
         jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_VixRunScriptCore_ActionTitleLogoutFromGuest, vm.Name);
         _vixHelper.WaitForJob(vixVm.LogoutFromGuest(null), jobMessage);

         return result;
      }

      /// <summary>
      /// Runs the interpreter with the given parameters in the guest.
      /// </summary>
      /// <param name="scriptInterpreterPath">The interpreter path.</param>
      /// <param name="scriptType">The type of the script.</param>
      /// <param name="outerCommandParameter">The parameters for the interpreter.</param>
      /// <param name="vixVm">The VIX COM object.</param>
      /// <param name="vm">The VM object.</param>
      /// <returns>The exit code of the script.</returns>
      private int RunScriptCore(string scriptInterpreterPath, ScriptType scriptType, string outerCommandParameter, VixCOM.IVM vixVm, EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine vm)
      {
         int exitCode = 0;

         // execute the script in the guest
         string jobMessage = String.Format(Resources.Strings.Client20_VmGuestServiceImpl_VixRunScriptCore_ActionTitleExecuteScript,
            vm.Name);
         VixCOM.IJob job = vixVm.RunProgramInGuest(scriptInterpreterPath, outerCommandParameter, 0, null, null);
         try
         {
            // The exit code is the result of the finished job. Any VimException, including a
            // missing interpreter, is rewrapped with the VM name and script type.
            exitCode = (int)_vixHelper.WaitForJob(job, jobMessage, 3018);
         }
         catch (VimException exception)
         {
            // the interpreter could not be run in the guest
            throw ExceptionHelper.CreateServerWrapperException("Client20_VmGuestServiceImpl_RunScriptCore_ExeLookupFailed",
                      ErrorCategory.Fault,
                      vm,
                      exception,
                      typeof(VimException),
                      ResourceHelper.ResourceService,
                      _client.ConnectionId,
                      vm.Name,
                      scriptType);
         }
         return exitCode;
      }

      /// <summary>
      /// Compile the output of the script from a temp file path from the guest OS to the client OS 
      /// </summary>
      /// <param name="vm">The VM object.</param>
      /// <param name="vixVm">The VIX COM object.</param>
      /// <param name="tempFilePathGuest">The guest file holding the output.</param>
      /// <returns>The script output.</returns>
      private string VixGetScriptOutput(EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine vm, VixCOM.IVM vixVm, string tempFilePathGuest)
      {
         string result;
         // create local temp file
         string localTempFilePath;
         try
         {
            // GetTempFileName creates an empty local file, which the copy from the guest then
            // overwrites.
            localTempFilePath = Path.GetTempFileName();
         }
         catch (IOException ioe)
         {
            throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmGuestServiceImpl_VixGetScriptOutput_GetTempFileNameOnClientError",
                  ErrorCategory.Fault,
                  vm,
                  ioe,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  vm.Name);
         }

         // copy action
         string jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_VixGetScriptOutput_ActionTitleCopyOutputFile,
            tempFilePathGuest, localTempFilePath, vm.Name);
         _vixHelper.WaitForJob(vixVm.CopyFileFromGuestToHost(tempFilePathGuest, localTempFilePath, 0, null, null), jobMessage);
         // read local temp file
         try
         {
            using (StreamReader stmReader = File.OpenText(localTempFilePath))
            {
               result = stmReader.ReadToEnd();
            }
         }
         catch (IOException ioe)
         {
            throw ExceptionHelper.CreateClientSideException(
                  "Client20_VmGuestServiceImpl_VixGetScriptOutput_ReadTempFileOnClientError",
                  ErrorCategory.Fault,
                  null,
                  ioe,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  localTempFilePath,
                  vm.Name);
         }
         // delete temp files
         VixDeleteTempFilesFromExecuteScript(localTempFilePath, tempFilePathGuest, vixVm, vm);
         return result;
      }

      /// <summary>
      /// Delete the temporary files.
      /// </summary>
      /// <param name="tempFilePathClient">The local temp file.</param>
      /// <param name="tempFilePathGuest">The temp file in the guest.</param>
      /// <param name="vixVm">The VIX COM object.</param>
      /// <param name="vm">The VM object.</param>
      private void VixDeleteTempFilesFromExecuteScript(string tempFilePathClient, string tempFilePathGuest, VixCOM.IVM vixVm, EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine vm)
      {
         // local delete temp files
         try
         {
            File.Delete(tempFilePathClient);
         }
         catch (IOException ioe)
         {
            // log this error and forget about it
            CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  ExceptionHelper.CreateClientSideException(
                  "Client20_VmGuestServiceImpl_VixGetScriptOutput_DeleteClientTempFileError",
                  ErrorCategory.Fault,
                  vm,
                  ioe,
                  typeof(VimException),
                  ResourceHelper.ResourceService,
                  _client.ConnectionId,
                  tempFilePathClient,
                  vm.Name));
         }

         // delete in guest
         string jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_VixGetScriptOutput_ActionTitleDeleteGuestTempFile,
            tempFilePathGuest, vm.Name);
         try
         {
            _vixHelper.WaitForJob(vixVm.DeleteFileInGuest(tempFilePathGuest, null), jobMessage);
         }
         catch (VimException e)
         {
            // log this error and forget about it
            CoreServiceFactory.CoreService.ErrorService.ProcessError(e);
         }
      }

      /// <summary>
      /// Get the path of the temp file in the guest OS of the VM.
      /// Returns the path of the temp file in the guest OS of the VM. 
      /// </summary>
      /// <param name="vixVm">The VIX COM object (expect connected VM object).</param>
      /// <param name="vm">The VM object.</param>
      /// <returns>The path of the temp file in the guest OS of the VM. </returns>
      private string VixGetTempFilePathGuest(VixCOM.IVM vixVm, EvteTo.VimAutomation.ViCore.Types.V1.Inventory.VirtualMachine vm)
      {
         // create a temp file in the guest and get its full path
         string jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_VixGetTempFilePathGuest_ActionTitleCreateTempFileInGuest, vm.Name);
         // The guest creates the file, so its path is valid and unique within the guest.
         return (string)_vixHelper.WaitForJob(vixVm.CreateTempFileInGuest(0, null, null), jobMessage, 3035);
      }

      /// <summary>
      /// Delete a file in the guest of a VM
      /// </summary>
      /// <param name="vm">The VM to delete the file in the guest from.</param>
      /// <param name="vixVm">The VIX COM object.</param>
      /// <param name="tmpFileName">The name of the file to delete in the guest.</param>
      private void DeleteFileInGuest(EvteTo.VimAutomation.ViCore.Interop.V1.Inventory.VirtualMachineInterop vm, VixCOM.IVM vixVm, string tmpFileName)
      {
         string jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_VixGetScriptOutput_ActionTitleDeleteGuestTempFile,
            tmpFileName, vm.Name);
         _vixHelper.WaitForJob(vixVm.DeleteFileInGuest(tmpFileName, null), jobMessage);
      }

      /// <summary>
      /// Copies a script file from the host to the guest of the VM, executes it there
      /// and logs out from the guest.
      /// </summary>
      /// <param name="vixVm">The VIX COM object.</param>
      /// <param name="scriptFile">The script file on the host.</param>
      /// <param name="scriptParamList">The parameters to pass to the script.</param>
      /// <returns>The script output.</returns>
      private string CopyScriptAndExecuteInGuestCore(VixCOM.IVM vixVm, string scriptFile, string[] scriptParamList)
      {
         string result;
         // once the copied file has been executed, delete it from the guest
         try
         {
            // get the temp file path in the guest VM (create temp file first)
            string tmpFileName = VixGetTempFilePathGuest(vixVm, _vm);

            try
            {
               // give the temp file the extension of the script file
               if (!String.IsNullOrEmpty(Path.GetExtension(scriptFile)))
               {
                  // The temp file created by the guest does not carry the script's extension, and
                  // on Windows the interpreter is chosen by extension (.ps1 versus .bat). So the
                  // created file is removed and a path with the script's extension is used. For
                  // example, tmpX with .ps1 becomes tmpX.ps1.
                  DeleteFileInGuest(_vm, vixVm, tmpFileName);
                  tmpFileName = Path.ChangeExtension(tmpFileName, Path.GetExtension(scriptFile));
               }
               // delete tempFile if extist
               try
               {
                  // Removes any leftover file already at the new name. A failure here is ignored
                  // because the file usually does not exist.
                  DeleteFileInGuest(_vm, vixVm, tmpFileName);
               }
               catch (VimException)
               {
                  //do nothing.
               }

               // type of uploaded file is based on script type
               EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType? vmType = GetOsType();
               // copy file from client to guest:
               VixCOM.IJob jobCopy = CopyFileFromHostToGuest(vixVm, scriptFile, tmpFileName, true, vmType);
               // execute:
               string nameActionCopy = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyGuestFile_ActionTitleCopyFile, _vm.Name);
               _vixHelper.WaitForJob(jobCopy, nameActionCopy);
               result = RunScriptFileInGuestCore(vixVm, tmpFileName, scriptParamList);
            }
            finally
            {
               // the tmp file created should always be deleted even if an exception occurs during the copy and execution
               DeleteFileInGuest(_vm, vixVm, tmpFileName);
            }
         }
         finally
         {
            // logout
            string jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyGuestFile_ActionTitleLogoutFromGuest, _vm.Name);
            // Logs out of the guest session opened by the caller, whether the script succeeded or
            // not.
            _vixHelper.WaitForJob(vixVm.LogoutFromGuest(null), jobMessage);
            vixVm = null;
         }
         return result;
      }

      /// <summary>
      /// RunScriptFileInGuestCore
      /// </summary>
      /// <param name="vixVm">The VIX COM object.</param>
      /// <param name="scriptFile">The script file in the guest.</param>
      /// <param name="scriptParamList">The parameters to pass to the script.</param>
      /// <returns>The script output, or null if the script failed.</returns>
      private string RunScriptFileInGuestCore(VixCOM.IVM vixVm, string scriptFile, string[] scriptParamList)
      {
         // Determine the interpreter and the script, depending on the OS.
         string scriptText;
         ScriptType scriptType;

         GetCommandForScriptFileExecution(scriptFile, scriptParamList, GetOsType(), out scriptText, out scriptType);

         // get temp file path from the VM
         string tempFilePathGuest = (string)VixGetTempFilePathGuest(vixVm, _vm);

         // run given script
         int result = RunScriptCore(GetScriptInterpreterPath(scriptType), scriptType,
            GetCommandText(scriptType, scriptText, tempFilePathGuest), vixVm, _vm);
         // get script output
         string outputScript = VixGetScriptOutput(_vm, vixVm, tempFilePathGuest);
         // Only a positive exit code counts as a failure. In that case the error is reported, not
         // thrown, and null is returned in place of the output.
         if (result > 0)
         {
            Exception innerException = null;
            try
            {
               // The exit code is checked as a VIX error code. Any exception from that check
               // becomes the inner exception of the reported error.
               _vixHelper.TryCheckVixErrorCode((ulong)result, "RunScriptCore");
            }
            catch (Exception ex)
            {
               innerException = ex;
            }
            CoreServiceFactory.CoreService.ErrorService.ProcessError(
                  ExceptionHelper.CreateServerWrapperException("Client20_RunScriptInGuestHelper_RunScriptFileInGuest_ScriptError",
                     ErrorCategory.InvalidResult, _vm, innerException, typeof(VimException), ResourceHelper.ResourceService, _client.ConnectionId, _vm.Name, outputScript));
            outputScript = null;
         }

         return outputScript;
      }

      /// <summary>
      /// Core action of copying a file from the host to the guest and vice-versa.
      /// </summary>
      /// <param name="vixHost">The connected VIX host.</param>
      /// <param name="source">The source file.</param>
      /// <param name="destination">The destination path.</param>
      /// <param name="force">If true - missing folders are created.</param>
      /// <param name="copyFromGuest">If true - copy from the guest to the host.</param>
      private void CopyGuestFileCore(VixCOM.IHost vixHost, string source, string destination, bool force, bool copyFromGuest)
      {
         // open connection to the VM
         VixCOM.IVM vixVm = _vixHelper.OpenVm(vixHost);

         // wait until the VM got the VMTools operational
         _vixHelper.WaitForTools(vixVm, _toolsWaitSeconds);

         // login in the guest
         string nameActionLogin = String.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyGuestFile_ActionTitleLoginInGuest, _vm.Name);
         _vixHelper.WaitForJob(vixVm.LoginInGuest(_guestUserName, CommonUtil.ConvertSecureStringToString(_guestPassword), 0, null), nameActionLogin);
         try
         {
            if (copyFromGuest)
            {
               VixCOM.IJob jobCopy = CopyFileFromGuestToHost(vixVm, source, destination, force);
               string jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyGuestFile_ActionTitleCopyFile, _vm.Name);
               _vixHelper.WaitForJob(jobCopy, jobMessage);
            }
            else
            {
               EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType? vmType = GetOsType();
               if (!vmType.HasValue)
               {
                  MessageHelper.WriteWarning(string.Format(Resources.Strings.ViCore_RunScriptInGuestHelper_UnknownOS, _vm.Name));
               }
               GuestFileSystem guestFileSystem = new VixComGuestFileSystem(_vixHelper, vmType, vixVm, _vm, _client);
               // Copies to the guest go through the guest file system helper, which receives force
               // for folder creation.
               guestFileSystem.CopyFromLocalToGuest(source, destination, true, force);
            }
         }
         finally
         {
            // logout
            string jobMessage = String.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyGuestFile_ActionTitleLogoutFromGuest, _vm.Name);
            // Logout runs even if the copy fails, closing the guest login made above.
            _vixHelper.WaitForJob(vixVm.LogoutFromGuest(null), jobMessage);
            vixVm = null;
         }
      }

      /// <summary>
      /// Copy file from a guest of a VM to the host.
      /// </summary>
      /// <param name="vixVm">VIX COM object.</param>
      /// <param name="source">The source file in the VM's guest OS.</param>
      /// <param name="destination">The destination of the file to be copied to. </param>
      /// <param name="force">If true - the sub-folders part of the destination string will be created if they do not exist.</param>
      /// <returns>The copy job.</returns>
      private VixCOM.IJob CopyFileFromGuestToHost(VixCOM.IVM vixVm, string source, string destination, bool force)
      {
         string folderDestination = GetCopyDestination(source, destination, force, _client.ConnectionId);

         return vixVm.CopyFileFromGuestToHost(source, folderDestination, 0, null, null);
      }

      /// <summary>
      /// Copy file from the host to a guest of a VM.
      /// </summary>
      /// <param name="vixVm">VIX COM object.</param>
      /// <param name="source">The source file on the host.</param>
      /// <param name="destination">The full path (including file name) where the source will be copied to.</param>
      /// <param name="force">If true - the sub-folders part of the destination string will be created if they do not exist.</param>
      /// <param name="vmType">Type of the OS of the VM.</param>
      /// <returns>The copy job.</returns>
      private VixCOM.IJob CopyFileFromHostToGuest(VixCOM.IVM vixVm, string source, string destination, bool force, EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType? vmType)
      {
         string folderDestination = destination;
         string jobMessage;

         // Existence is checked once, on the destination as given. The result decides between
         // copying into a folder and copying to a file.
         bool destFolderExist = (bool)_vixHelper.WaitForJob(
            vixVm.DirectoryExistsInGuest(destination, null),
            string.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_ActionTitleCheckFolderExists, destination, _vm.Name),
            3011);

         // check if we need to copy to a file or directory in the guest
         if (destination.EndsWith("\\") || destination.EndsWith("/"))
         {
            folderDestination = string.Format(@"{0}{1}", destination, Path.GetFileName(source));

            // if no such directory - throw exception in guest
            if (!destFolderExist)
            {
               if (force)
               {
                  // create a directory in the guest
                  jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_ActionTitleCreateFolder, destination, _vm.Name);
                  _vixHelper.WaitForJob(vixVm.CreateDirectoryInGuest(destination, null, null), jobMessage);
               }
               else
               {
                  throw ExceptionHelper.CreateClientSideException(
                        "Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_DestinationDoesNotExist",
                        ErrorCategory.FileOrDirectoryNotFound,
                        destination,
                        null,
                        typeof(VimException),
                        ResourceHelper.ResourceService,
                        _client.ConnectionId,
                        destination,
                        _vm.Name);
               }
            }
         }
         else
         {
            if (destFolderExist)
            {
               // The separator is chosen by the guest OS, because the destination is a guest path.
               folderDestination = string.Format(@"{0}{1}{2}",
                     destination,
                     vmType == EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Windows ? @"\" : "/",
                     Path.GetFileName(source));
            }
            else
            {
               // check parent first
               string parent = destination.Substring(0, destination.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
               bool folderExist = (bool)_vixHelper.WaitForJob(
                     vixVm.DirectoryExistsInGuest(parent, null), string.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_ActionTitleCheckFolderExists, parent, _vm.Name),
                     3011);
               if (!folderExist)
               {
                  if (force)
                  {
                     // create a directory in the guest
                     jobMessage = string.Format(Resources.Strings.Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_ActionTitleCreateFolder, parent, _vm.Name);
                     // Only the parent folder is created. The file itself is written by the copy
                     // below.
                     _vixHelper.WaitForJob(vixVm.CreateDirectoryInGuest(parent, null, null), jobMessage);
                  }
                  else
                  {
                     throw ExceptionHelper.CreateClientSideException(
                           "Client20_VmGuestServiceImpl_CopyFileFromHostToGuest_DestinationDoesNotExist",
                           ErrorCategory.FileOrDirectoryNotFound,
                           parent,
                           null,
                           typeof(VimException),
                           ResourceHelper.ResourceService,
                           _client.ConnectionId,
                           parent,
                           _vm.Name);
                  }
               }
            }
         }

         // copy the file with the above source and destination
         return vixVm.CopyFileFromHostToGuest(source, folderDestination, 0, null, null);
      }

      /// <summary>
      /// Retrieves the OSType object of the guest OS property of the VM.
      /// </summary>
      /// <returns>OSType object.</returns>
      private EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType GetOsType()
      {
         // init the VMGuest with VM
         EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType vmType = EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Windows;
         if (_vmGuest == null)
         {
            // The guest is fetched once per instance and then reused.
            _vmGuest = (_vm as VIObjectCoreInterop).Client.VmGuestService.GetVmGuest(_vm.Uid);
         }

         // compute whether it is run on windows or linux
         if (_vmGuest.GuestFamily != null)
         {
            // ToLower makes the family comparison case-insensitive.
            if (_vmGuest.GuestFamily.ToLower() == "windowsguest")
               vmType = EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Windows;
            else if (_vmGuest.GuestFamily.ToLower() == "linuxguest")
               vmType = EvteTo.VimAutomation.ViCore.Types.V1.OSCustomization.OSType.Linux;
         }

         return vmType;
      }

      #endregion private functionality

      #region private fields

      /// <summary>
      /// Locking object shared by all instances, serializing the access to the VIX library.
      /// </summary>
      private static object vixLock = new object();

      #endregion private fields
   }
}

/*
 * Implements the Connect-VIServer cmdlet, which picks target servers from the Server parameter or
 * from a menu of recent servers, works out a user name and password, and connects to each server
 * in turn. Each connection runs on a worker thread. Meanwhile the pipeline thread polls the
 * certificate validation manager's mediator, shows certificate warnings and answers certificate
 * prompts. When AllLinked is set, linked servers found after a connection are appended to the
 * `_server` array, so the same loop connects to them later. For each successful pass, the cmdlet
 * reports errors, records the recent-server hit, optionally saves credentials, updates the default
 * server list and writes the server objects. EndProcessing then queues a usage statistics report
 * built from the collected counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management.Automation;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;

using SDKTypes = EvteTo.VimAutomation.Sdk.Types.V1;
using Sdk = EvteTo.VimAutomation.Sdk;
using VimTypes = EvteTo.VimAutomation.ViCore.Types.V1;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.VimAutomation.ViCore.Util10Ps.Certificate;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Cmdlets.Commands;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// The Default set carries Server and the login parameters. The Menu set carries only the
   /// mandatory Menu switch, so a menu invocation normally arrives with `_server` empty.
   /// </summary>
   [Cmdlet("Connect", "VIServer", DefaultParameterSetName = DefaultParameterSetName, ConfirmImpact = ConfirmImpact.None)]
   public sealed class ConnectVIServer : ErrorCallbackCmdletBase
   {
      #region Parameters

      private const string MenuParameterSetName = "Menu";
      private const string DefaultParameterSetName = "Default";

      /// <summary>
      /// Passed with the certificate prompt callback when the validation manager is created for
      /// each connection pass.
      /// </summary>
      private const int TIMEOUT_MS = 100;
      private string[] _server;
      private int _port;
      /// <summary>
      /// Set only by the Port setter, so an explicitly given port, including 0, can be told apart
      /// from the unset default of 0.
      /// </summary>
      private bool _portSpecified;
      private PSCredential _credential;
      private string _user;
      private string _password;
      private string _sessionId;
      /// <summary>
      /// Stored lower-case; if Protocol is not bound, "https" is passed to the connect call.
      /// </summary>
      private string _protocol = "https";

      public ConnectVIServer()
         : base()
      {
         // Port is put on the backup helper's skip list; the message helper below is built on this
         // same backup helper.
         _parameterBackupHelper = new ParameterBackupHelper(this);
         _parameterBackupHelper.SetPropertySkipList("Port");

         _messageHelper = new MessageHelper(this, _parameterBackupHelper);
      }

      /// <summary>
      /// <para type="description">Specifies the server to which you want to connect. Enter the DNS name or IP address.</para>
      /// </summary>
      [Parameter(Position=0, ParameterSetName=DefaultParameterSetName, Mandatory=true)]
      [ValidateNotNullOrEmpty]
      public string[] Server
      {
         get
         {
            return _server;
         }
         set
         {
            _server = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the port on which the server listens.</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)][ValidateRange(0, 65535)][ValidateNotNull]
      public int Port
      {
         get
         {
            return _port;
         }
         set
         {
            _port = value;
            // Marks the port as explicit, so ConnectInParallelThread passes it instead of null.
            _portSpecified = true;
         }
      }

      /// <summary>
      /// <para type="description">Specifies an alternate access protocol for the server, either http or https.</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)]
      [ValidateSet("http", "https", IgnoreCase = true)]
      public string Protocol
      {
         get
         {
            return _protocol;
         }
         set
         {
            // Normalises the value, so "HTTPS" is stored as "https".
            _protocol = value.ToLower();
         }
      }

      /// <summary>
      /// <para type="description">The PSCredential object provides the user name and password for server login. You can also use the Get-Credential cmdlet to create a credential object.</para>
      /// </summary>
      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParameterSetName)][ValidateNotNullOrEmpty]
      public PSCredential Credential
      {
         get
         {
            return this._credential;
         }
         set
         {
            this._credential = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the name of a user with permission to log in to the server. If you specify a user name, you will be prompted for a password.</para>
      /// </summary>
      [Alias("Username")]
      [Parameter(ValueFromPipeline = true, ParameterSetName = DefaultParameterSetName)]
      public string User
      {
         get
         {
            return this._user;
         }
         set
         {
            this._user = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the password of the user account that is specified by the User parameter. If you do not specify this parameter, you are prompted for the password.</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)]
      public string Password {
         get
         {
            return this._password;
         }
         set
         {
            this._password = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies the ID of a session. If this parameter is specified, the user and password parameters are ignored.</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)]
      public string Session {
         get
         {
            return this._sessionId;
         }
         set
         {
            this._sessionId = value;
         }
      }

      /// <summary>
      /// <para type="description">Specifies that this server is not set as the default server for the current session.</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)]
      public SwitchParameter NotDefault {
         get
         {
            return this._notDefault;
         }
         set
         {
            this._notDefault = value;
         }
      }
      private bool _notDefault = false;

      /// <summary>
      /// <para type="description">Specifies that the password and other login information are saved in encrypted form on the computer.</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)]
      public SwitchParameter SaveCredentials {
         get
         {
            return this._saveCredentials;
         }
         set
         {
            this._saveCredentials = value;
         }
      }
      private bool _saveCredentials = false;

      private readonly MessageHelper _messageHelper;

      private readonly ParameterBackupHelper _parameterBackupHelper;

      /// <summary>
      /// <para type="description">Specifies whether to connect simultaneously to all servers linked to the specified server(s).</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)]
      public SwitchParameter AllLinked
      {
         get
         {
            return this._connectAllLinkedServers;
         }
         set
         {
            this._connectAllLinkedServers = value;
         }
      }
      private bool _connectAllLinkedServers = false;

      /// <summary>
      /// <para type="description">Specifies whether to connect without prompting for confirmation.</para>
      /// </summary>
      [Parameter(ParameterSetName = DefaultParameterSetName)]
      public SwitchParameter Force
      {
         get
         {
            return this._force;
         }
         set
         {
            this._force = value;
         }
      }
      private bool _force = false;
      #endregion

      /// <summary>
      /// <para type="description">Switch to prompt users to select a connection to a server from a list of recent connections.</para>
      /// </summary>
      [Parameter(ParameterSetName = MenuParameterSetName, Mandatory = true)]
      public SwitchParameter Menu
      {
         get
         {
            return this._selectServerFromMenu;
         }
         set
         {
            this._selectServerFromMenu = value;
         }
      }
      private bool _selectServerFromMenu = false;

      /// <summary>
      /// Runs once per pipeline record. Server names may come from the menu, and the `_server`
      /// array can grow while it is being iterated because linked servers are appended to it.
      /// </summary>
      protected override void ProcessRecordErrorHandled()
      {
         this.WriteDebug(ResourceHelper.ResourceService.GetString("Core_GetViServer_ProcessRecord_OperationName"));

         if (_selectServerFromMenu)
         {
            // If the server is already specified, then the switch must be ignored.
            if (!CommonUtil.IsEmpty(_server))
            {
               // A Server value wins over Menu; the warning is written and processing continues
               // with the given servers.
               WriteWarning(Strings.Core_GetViServer_ProcessRecord_CannotUseMenuWhenServerIsSpecified);
            }
            else
            {
               string recentServerName = SelectServerFromRecentList();
               if (!String.IsNullOrEmpty(recentServerName))
               {
                  this._server = new string[] { recentServerName };
               }
               else
               {
                  // No selection, which includes a failed lookup, an empty list, no UI or end of
                  // input, ends this record without connecting or raising an error.
                  return;
               }
            }
         }

         // Credentials are resolved once and reused for every server in `_server`, including
         // appended linked servers.
         string username = ExtractUsername();
         string password = ExtractPassword();

         if (CommonUtil.IsEmpty(_server))
         {
            throw new ParameterBindingException(Strings.Core_ConnectViServer_ProcessRecord_ServerNotSpecified);
         }

         // UUIDs of linked servers already appended to _server, kept across passes.
         List<string> queuedServersUuids = new List<string>();
         // The condition re-reads `_server.Length` on each pass, so entries appended by the worker
         // thread during pass i are visited later. Example: {"a"} with two new linked servers
         // becomes {"a","b","c"}, and passes 1 and 2 connect to b and c.
         for (int i = 0; i < _server.Length; i++)
         {
            List<VIServerInterop> serverList = new List<VIServerInterop>();
            // A fresh snapshot of already connected servers, keyed by instance UUID, taken before
            // this pass connects.
            List<string> connectedServersUuids = ViCoreServiceFactory.ViCoreService.ClientManager.ConnectedServerList.ConvertAll<string>(s => ((VIServer)s).InstanceUuid);

            List<Exception> connectException = null;
            // A new validation manager is created for each pass. Its mediator carries certificate
            // warnings and prompts from the worker thread to this thread.
            IViServerCertificateValidationManager certificateValidator =
               ViCoreServiceFactory.ViCoreService
               .GetServerCertificateValidationManager(
                  new InvalidCertificatePromptCallback(PromptForInvalidCertificateActionCallback),
                  TIMEOUT_MS);


            string server = _server[i];
            // The connection runs on a thread with a 1 MB (1048576-byte) stack. The calling thread
            // stays free to service certificate UI requests, because cmdlet Write methods and host
            // prompts belong on the pipeline thread.
            Thread connectThread = new Thread(() =>
            {
               // The out parameter assigns the captured `connectException` list. The linked-server
               // code below adds to that same list, and HandleConnectError reads it after the
               // thread ends.
               VIServerInterop connectedServer = ConnectInParallelThread(server, username, password, certificateValidator, out connectException);
               if (connectedServer != null)
               {
                  serverList.Add(connectedServer);
                  // Recording the new server's UUID means that, if it appears in its own linked
                  // list, it is not queued again.
                  connectedServersUuids.Add(((VIServer)connectedServer).InstanceUuid);
                  if (_connectAllLinkedServers)
                  {
                     // Each returned item is used as a pair: item[0] is the name appended to
                     // `_server`, and item[1] is the UUID compared against InstanceUuid.
                     var result = connectedServer.Client.ConnectivityService.GetLinkedServers();
                     if (result != null)
                     {
                        // Only a warning is queued here; linked servers are still appended and
                        // connected below.
                        if (!_notDefault && !SettingsManager.AllowMultipleServerConnections)
                        {
                           connectException.Add(new VimException.VimException("Core_GetViServer_ProcessRecord_MultipleConnectionsNotAllowed",
                               VimException.ErrorCategory.UserError,
                               Strings.Core_GetViServer_ProcessRecord_MultipleConnectionsNotAllowed,
                               VimException.VimExceptionSeverity.Warning));
                        }
                        // A linked server is appended only if its UUID is neither already
                        // connected nor queued by an earlier pass. Example: after connecting b, a
                        // linked list of {a, c} adds nothing, because a is connected and c is
                        // queued.
                        foreach (var item in result)
                        {
                           //Connect also to the linked servers
                           if (!connectedServersUuids.Exists(s =>
                           {
                              if (s == item[1])
                                 return true;
                              return false;
                           }) && !queuedServersUuids.Contains(item[1]))
                           {
                              queuedServersUuids.Add(item[1]);
                              //Add the linked servers to the _server list, so that the loop connects to them as well
                              List<string> newServerList = new List<string>(_server);
                              newServerList.Add(item[0]);
                              // The field is replaced with a new, longer array, which the loop
                              // condition sees once the worker thread has finished.
                              _server = newServerList.ToArray();
                           }
                        }
                     }
                     else
                     {
                        //Server is not in linked mode
                        connectException.Add(new VimException.VimException("Core_GetViServer_ProcessRecord_ServerIsNotInLinkedMode",
                              VimException.ErrorCategory.UserError,
                              String.Format(Strings.Core_GetViServer_ProcessRecord_ServerIsNotInLinkedMode, server),
                              VimException.VimExceptionSeverity.Error));
                     }
                  }
               }
            }, 1048576);
            connectThread.Name = "Connecting thread";
            connectThread.Start();


            // Busy-polls until the worker thread finishes, or stops early when the pipeline is
            // stopping.
            while (IsThreadRunning(connectThread))
            {
               if (Stopping)
               {
                  break;
               }
               IInvalidCertificateUiEventRequest request = certificateValidator.Mediator.PollForRequest();

               if (request != null)
               {
                  // The warning is written first and its completion is reported, and only then is
                  // the prompt answered, so the worker thread can continue in step.
                  _messageHelper.WriteWarningMessage(request.Warning);
                  certificateValidator.Mediator.ReportWriteWarningCompleted();
                  if (request.PromptInvalidCertificateAction)
                  {
                     // The user's choice from the host UI is passed back through the mediator to
                     // the waiting worker thread.
                     certificateValidator.Mediator.ReportRequestCompleted(SharedCertificateHelper.PromptForInvalidCertificateAction(Host.UI));
                  }
               }
            }
            // Errors are handled before any output, so an exception type that HandleConnectError
            // rethrows ends the record without writing this pass's servers.
            HandleConnectError(connectException);
            if (serverList.Count > 0)
            {
               foreach (VIServerInterop connectedServer in serverList)
               {
                  //RegisterRecentServerHit should not terminate the execution of the command
                  try
                  {
                     // The recent-server list is updated with the connected server's Name; a
                     // failure only produces a warning.
                     RecentServerManager.RegisterRecentServerHit(((EvteTo.VimAutomation.Sdk.Types.V1.VIObject)connectedServer).Name);
                  }
                  catch (Exception ex)
                  {
                     WriteWarning(ex.Message);
                  }
               }
               if (_saveCredentials)
               {
                  // Both values must be present; a user name alone, or a missing password, gets a
                  // warning instead.
                  if (username != null && password != null)
                  {
                     Security.CredentialStore.ICredentialStore credentialStore = Security.CredentialStore.CredentialStoreFactory.CreateCredentialStore();
                     // The entry is keyed by the server string as it appears in `_server`, not by
                     // the connected server's Name.
                     credentialStore.AddPassword(server, username, password.ToCharArray());
                  }
                  else
                  {
                     WriteWarning(Strings.Core_GetViServer_ProcessRecord_NoCredentialsToSave);
                  }
               }

               if (!_notDefault)
               {
                  VIServerInterop[] currentDefaultServers = SessionStateManager.GetDefaultVISeversFromPSVariable(this.SessionState);
                  // The multiple-server question is asked only when default servers already exist
                  // and the prompt setting is still on.
                  if (currentDefaultServers != null && currentDefaultServers.Length > 0 &&
                     SettingsManager.PromptForAllowingMultipleServerConnections)
                  {
                     bool result = false;
                     // Force or AllLinked skips ShouldContinue and records consent as true;
                     // otherwise the user's answer is recorded.
                     if (_force || _connectAllLinkedServers ||
                        ShouldContinue(
                           Strings.Core_ConnectViServer_ProcessRecord_WorkingWithMultipleServers,
                           Strings.Core_ConnectViServer_ProcessRecord_WorkingWithMultipleServersCaption))
                     {
                        result = true;
                     }
                     SettingsManager.UserSettings.AddSetting<bool>(SettingsManager.SettingName.AllowMultipleServerConnections.ToString(), result);
                     // Turning the prompt setting off and saving it means later connections do not
                     // ask again and use the stored AllowMultipleServerConnections value.
                     SettingsManager.UserSettings.AddSetting<bool>(SettingsManager.SettingName.PromptForAllowingMultipleServerConnections.ToString(), false);
                     SettingsManager.UserSettings.Save();
                  }
                  SessionStateManager.AddServerToDefaultVIServersPSVariables(serverList, this.SessionState, this.Host);
               }

               if (Sdk.Util10.UsageStatisticsManager.IsUsageReportingEnabled)
               {
                  ReportServerConnection(serverList);
               }

               // Goes through this class's private WriteObject, which wraps extended types,
               // enumerates the list and counts the output.
               WriteObject(serverList, true);
            }
         }
      }

      /// <summary>
      /// A thread counts as running when none of the Unstarted, Stopped or AbortRequested flags are
      /// set. Example: a WaitSleepJoin thread masks to 0 and is running; a Stopped thread does not.
      /// </summary>
      private static bool IsThreadRunning(Thread thread)
      {
         return ((thread.ThreadState &
            (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped | System.Threading.ThreadState.AbortRequested)) == 0);
      }

      private string ExtractUsername()
      {
         // The credential takes precedence over User. All leading backslashes are trimmed, so
         // "\admin" becomes "admin", while "DOMAIN\admin" stays unchanged.
         string username = (_credential == null) ? _user :
            _credential.UserName.TrimStart(new char[] { '\\' });

         return username;
      }

      private string ExtractPassword()
      {
         string password = null;

         // A credential without a password falls back to the Password parameter.
         if ((_credential != null) && (_credential.Password != null))
         {
            // The SecureString is copied into an unmanaged BSTR to read it as a managed string.
            // The finally block zeroes and frees the BSTR even if the copy throws.
            IntPtr ptr = Marshal.SecureStringToBSTR(_credential.Password);
            try
            {
               password = Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
               Marshal.ZeroFreeBSTR(ptr);
            }
         }
         else
         {
            password = _password;
         }

         return password;
      }

      /// <summary>
      /// Get the recent servers and ask for user to choose one of them to connect to
      /// </summary>
      /// <returns>The selected server name, or null if none was selected.</returns>
      private string SelectServerFromRecentList()
      {
         string result = null;
         string[] serverList = null;

         try
         {
           serverList = RecentServerManager.GetRecentServerList();
         }
         catch (Exception ex)
         {
           WriteWarning(ex.Message);

           // A failure to read the recent list becomes a warning and a null result.
           return result;   
         }

         if (CommonUtil.IsEmpty(serverList))
         {
            WriteWarning(Resources.Strings.Core_GetViServer_ProcessRecord_NoRecentServerEntries);
            return result;
         }
         else
         {
            // Without a host UI no menu can be shown, so null is returned after the warning.
            if (Host.UI == null)
            {
               WriteWarning(Resources.Strings.Core_GetViServer_ProcessRecord_HostUINotAvailable);
               return result;
            }

            while (true)
            {
               Host.UI.WriteLine(Resources.Strings.Core_GetViServer_ProcessRecord_SelectSeverFromList);
               for (int i = 0; i < serverList.Length; i++)
               {
                  Host.UI.WriteLine(String.Format("[{0}] {1}", i + 1, serverList[i]));
               }

               // A null line (end of input) ends the menu with no selection.
               string selectedServerString = Host.UI.ReadLine();
               if (selectedServerString == null)
               {
                  return result;
               }

               int selectedServer = 0;
               if (int.TryParse(selectedServerString, out selectedServer))
               {
                  // Converts the 1-based entry to an index. Example: "2" selects serverList[1];
                  // "0", "abc" or a number above the count redraws the menu.
                  selectedServer -= 1;
                  if (selectedServer >= 0 && selectedServer < serverList.Length)
                  {
                     result = serverList[selectedServer];
                     break;
                  }
               }
            }
         }

         return result;
      }

      /// <summary>
      /// Called from ProcessRecordErrorHandled().
      /// </summary>
      /// <param name="serverList">Array of newly created servers.</param>
      private static void ReportServerConnection(IEnumerable<VIServerInterop> serverList)
      {
         try
         {
            foreach (VIServerInterop server in serverList)
            {
               Sdk.Util10.UsageStatisticsManager.ReportServerConnection(
                  Sdk.Util10.CommonUtil.GetHashForUsageReporting(server.Name),
                  Sdk.Util10.CommonUtil.GetHashForUsageReporting(server.User),
                  server.Version,
                  Int32.Parse(server.Build),
                  server.ProductLine);
            }
         }
         catch (Exception)
         {
            // If we couldn't report the usage it's no big deal, so Nothing and return
            return;
         }
      }

      protected override void EndProcessingErrorHandled()
      {
         base.EndProcessingErrorHandled();

         // The end time is stamped before the task is queued, so the reported elapsed time covers
         // begin to end processing.
         this.UsageInfo.EndProcessingStartTime = DateTime.Now;
         Sdk.Util10.UsageStatisticsManager.QueueUsageReportingTask(UsageReportingTask);
      }

      /// <summary>
      /// Runs as a queued task, not on the pipeline thread, and reports the collected counters and
      /// message statistics for this invocation.
      /// </summary>
      private void UsageReportingTask(object state)
      {
         // The four arrays are index-aligned with ParametersUsed: entry k of each describes the
         // same parameter. All four stay null when no parameters were recorded.
         string[] usedParameterNames = null;
         if (!Sdk.Util10.CommonUtil.IsEmpty(UsageInfo.ParametersUsed))
         {
            usedParameterNames = UsageInfo.ParametersUsed.ConvertAll<string>(input => input.Name).ToArray();
         }
         bool?[] usedByNameParameters = null;
         if (!Sdk.Util10.CommonUtil.IsEmpty(UsageInfo.ParametersUsed))
         {
            usedByNameParameters = UsageInfo.ParametersUsed.ConvertAll<bool?>(input => input.ByName).ToArray();
         }
         bool?[] fromPipelineParameters = null;
         if (!Sdk.Util10.CommonUtil.IsEmpty(UsageInfo.ParametersUsed))
         {
            fromPipelineParameters = UsageInfo.ParametersUsed.ConvertAll<bool?>(input => input.FromPipelie).ToArray();
         }
         bool?[] fromProviderContextParameters = null;
         if (!Sdk.Util10.CommonUtil.IsEmpty(UsageInfo.ParametersUsed))
         {
            fromProviderContextParameters = UsageInfo.ParametersUsed.ConvertAll<bool?>(input => input.FromProviderContext).ToArray();
         }

         Process currentProcess = Process.GetCurrentProcess();
         // The average ProcessRecord time is the total divided by the call count. The elapsed
         // seconds are measured from BeginProcessing start to EndProcessing start.
         Sdk.Util10.UsageStatisticsManager.ReportCmdletExecution(
            this.MyInvocation.MyCommand.Name,
            this.MyInvocation.PipelinePosition,
            this.MyInvocation.PipelineLength,
            this.MyInvocation.ScriptLineNumber,
            UsageInfo.ObjectsProcessed,
            UsageInfo.ObjectsProduced,
            _messageHelper.TerminatingErrorsSent,
            _messageHelper.TerminatingErrorIDs,
            _messageHelper.NonTerminatingErrorsSent,
            _messageHelper.NonTerminatingErrorIDs,
            _messageHelper.WarningsSent,
            UsageInfo.ProcessRecordCalls,
            UsageInfo.EndProcessingStartTime,
            UsageInfo.BeginProcessingStartTime,
            UsageInfo.TotalProcessRecordTime / UsageInfo.ProcessRecordCalls,
            UsageInfo.TotalProcessRecordTime,
            (double)((UsageInfo.EndProcessingStartTime - UsageInfo.BeginProcessingStartTime).TotalSeconds),
            usedParameterNames,
            fromPipelineParameters,
            usedByNameParameters,
            fromProviderContextParameters,
            currentProcess.TotalProcessorTime,
            currentProcess.WorkingSet64);
      }

      /// <summary>
      /// Routes each collected exception by type and severity. A VimException is written as an
      /// error, warning, verbose or debug message; any other non-null exception is rethrown, which
      /// stops handling the rest of the list.
      /// </summary>
      private void HandleConnectError(List<Exception> connectExceptions)
      {
         foreach (Exception ex in connectExceptions)
         {
            // Null entries are skipped, as are thread aborts caused by stopping the pipeline.
            if (ex == null || ex is ThreadAbortException)
            {
               //ThreadAbortException means user pressed CTRL+C or STOP in the PS host.
               continue;
            }

            VimException.VimException vimException = ex as VimException.VimException;
            if (vimException != null)
            {
               if (IsTrustFailureException(vimException))
               {
                  //TrustFailure exception is fully handled by the Session connect logic and there is
                  //no reason to notify the user with stacks or anything else
                  continue;
               }
               switch (vimException.Severity)
               {
                  case VimException.VimExceptionSeverity.Error:
                     _messageHelper.WriteNonTerminatingError(vimException);
                     break;
                  case VimException.VimExceptionSeverity.Warning:
                     _messageHelper.WriteWarningMessage(vimException.Message);
                     break;
                  case VimException.VimExceptionSeverity.Info:
                  case VimException.VimExceptionSeverity.Caller:
                     // Verbose messages does not count on the output
                     WriteVerbose(vimException.Message);
                     break;
                  case VimException.VimExceptionSeverity.Debug:
                     WriteDebug(vimException.Message);
                     break;
                  default:
                     //Some unexpected severity
                     break;
               }
            }
            else
            {
               throw ex;
            }
         }
      }

      /// <summary>
      /// Connects to a single server and turns failures into a list instead of letting them escape
      /// the worker thread. It returns the first created server, or null.
      /// </summary>
      private VIServerInterop ConnectInParallelThread(
         string server,
         string username,
         string password,
         IViServerCertificateValidationManager certificateValidator,
         out List<Exception> connectExceptions)
      {
         List<VIServerInterop> newServers = new List<VIServerInterop>();
         // Assigned first, so callers always receive a non-null list, even when the connect call
         // throws.
         connectExceptions = new List<Exception>();
         try
         {
            List<Exception> exceptions = new List<Exception>();
            // For the duration of the connect call, errors reported through the error service are
            // collected into `exceptions`.
            CoreServiceFactory.CoreService.ErrorService.PushCallback(new CustomErrorCallback(
                exception =>
                {
                    exceptions.Add(exception);
                    return true;
                }));

            try
            {
               // The port is null unless set explicitly. A credential prompt callback is supplied
               // only in interactive mode.
               newServers = ViCoreServiceFactory.ViCoreService.ClientManager.ConnectViServer(
                  new string[] { server },
                  _portSpecified ? (int?)_port : null,
                  _protocol,
                  username,
                  password,
                  _sessionId,
                  certificateValidator,
                  SharedParameterHelper.InInteractiveMode(Host.UI) ? PromptForCredentialCallback : (CredentialPromptCallback)null,
                  (ServerConnectedCallback)null);

               // Collected errors are copied only when ConnectViServer returns; if it throws, only
               // the thrown exception is recorded, by the outer catch.
               connectExceptions.AddRange(exceptions);
            }
            finally
            {
               // The pop happens in finally so the callback pushed above is removed whether or not
               // the connect call throws.
               CoreServiceFactory.CoreService.ErrorService.PopCallback();
            }
         }
         catch (Exception ex)
         {
            connectExceptions.Add(ex);
         }

         return (newServers.Count > 0) ? newServers[0] : null;
      }

      /// <summary>
      /// Used by the client manager when credentials are needed; it asks the host UI for a user and
      /// a SecureString password, labelled "server".
      /// </summary>
      private void PromptForCredentialCallback(
         string server,
         ref string user,
         out SecureString password)
      {
         password = (SecureString)null;
         bool useSecureString = true;
         SharedParameterHelper.PromptForCredential(ref user, out password, useSecureString, "server", this.Host.UI);
      }

      /// <summary>
      /// With Force, the action is replaced by Ignore before the shared helper is called, whatever
      /// action was passed in.
      /// </summary>
      private bool PromptForInvalidCertificateActionCallback(BadCertificateAction badCertificateAction, IServerCertificateValidationManager certificateValidator)
      {
         if (_force)
         {
            badCertificateAction = BadCertificateAction.Ignore;
         }
         return SharedCertificateHelper.PromptForInvalidCertificateActionCallback(badCertificateAction, certificateValidator);
      }

      /// <summary>
      /// Asks the host UI for the action to take on an invalid certificate.
      /// </summary>
      private PromptAction PromptForInvalidCertificateAction()
      {
         return SharedCertificateHelper.PromptForInvalidCertificateAction(Host.UI);
      }

      protected override void WriteNonTerminatingEventToUi(VimException.VimException ex)
      {
         _messageHelper.WriteNonTerminatingEventToUi(ex);
      }

      protected override bool DisplayObsoleteWarnings
      {
         get
         {
            return SettingsManager.DisplayObsoleteWarnings;
         }
      }

      /// <summary>
      /// Checks whether an exception that occurred is a TrustFailureException.
      /// </summary>
      /// <param name="ex">Exception to be verified.</param>
      /// <returns>True if the exception is TrustFailureException. False in the other cases.</returns>
      private static bool IsTrustFailureException(VimException.VimException ex)
      {
         bool isTrustFailureException = false;
         if (ex.InnerException != null && ex.InnerException is System.Net.WebException)
         {
            System.Net.WebException ve = ex.InnerException as System.Net.WebException;

            if (ve.Status == System.Net.WebExceptionStatus.TrustFailure)
            {
               isTrustFailureException = true;
            }
         }
         return isTrustFailureException;
      }

      /// <summary>
      /// Hides the base WriteObject. Elements of extended types are replaced by their wrapped form
      /// before the base call, and the output counter used in usage reporting is incremented.
      /// </summary>
      private void WriteObject(object obj, bool enumerateCollection)
      {
         object wrappedObject = null;
         if (obj != null)
         {
            // Any enumerable is rebuilt element by element into a List<object> so each item can be
            // wrapped individually.
            if (obj is IEnumerable)
            {
               wrappedObject = new List<object>();
               foreach (object o in (IEnumerable)obj)
               {
                  if (CustomizationMetadataRepository.IsTypeExtended(o.GetType()))
                  {
                     ((List<object>)wrappedObject).Add(CustomizationMetadataRepository.WrapObject(o));
                  }
                  else
                  {
                     ((List<object>)wrappedObject).Add(o);
                  }
               }

               // An array input is turned back into an array, now object[], while other
               // collections are passed on as List<object>.
               if (obj is Array)
               {
                  wrappedObject = ((List<object>)wrappedObject).ToArray();
               }
            }
            else if (CustomizationMetadataRepository.IsTypeExtended(obj.GetType()))
            {
               wrappedObject = CustomizationMetadataRepository.WrapObject(obj);
            }
            else
            {
               // Non-enumerable objects of types that are not extended are written unchanged; null
               // is passed on as null.
               wrappedObject = obj;
            }
         }

         base.WriteObject(wrappedObject, enumerateCollection);
         UsageInfo.ObjectsProduced++;
      }
   }
}

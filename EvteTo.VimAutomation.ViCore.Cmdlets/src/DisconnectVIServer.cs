using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management.Automation;
using EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
using EvteTo.VimAutomation.ViCore.Cmdlets.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;
using EvteTo.VimAutomation.ViCore.Interop.V1.Inventory;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VIObjectCoreInterop = EvteTo.VimAutomation.ViCore.Interop.V1.VIObjectCoreInterop;
using BaseCmdlet = EvteTo.VimAutomation.ViCore.Util10Ps.BaseCmdlet.BaseCmdlet;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Commands
{
   /// <summary>
   /// Confirmation defaults to on because ConfirmImpact is High, so a plain call prompts unless the
   /// preference or -Confirm:$false says otherwise.
   /// </summary>
   [Cmdlet(VerbsCommunications.Disconnect, "VIServer", SupportsShouldProcess=true, ConfirmImpact=ConfirmImpact.High)]
   public class DisconnectVIServer : BaseCmdlet
   {
      // This is the variable the VI cmdlets use to reference a VIServer if a server
      // is not specifically specified to the cmdlet.
      private readonly String VIServerVarName =
         ViCoreServiceFactory.ViCoreService.ClientManager.DefaultVIServerVariableName;

      #region Cmdlet parameters

      private VIServer[] _server;
      private bool _force;

      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ObnArgumentTransformation(typeof(VIServer), Critical = true)]
      [ValidateNotNullOrEmpty]
      public VIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      #endregion

      #region Constructor(s)

      public DisconnectVIServer()
      {
         _opName = ResourceHelper.ResourceService.GetString("Core_DisconnectVIServer_Ctor_OperationName");
      }

      #endregion

      #region Overrides

      /// <summary>
      /// Passing false skips the connection check, so servers that already dropped their connection
      /// still reach DoWork and can be cleaned up.
      /// </summary>
      protected override ConnectionDispatchHelper CreateConnectionDispatchHelper(WriteNonTerminatingErrorDelegate writeNonTerminatingErrorDelegate)
      {
         // We don't need to validate connection is established for VIServer Disconnect.
         return new ConnectionDispatchHelper(writeNonTerminatingErrorDelegate, false);
      }

      /// <summary>
      /// Do the actual work of this cmdlet. We assume that client is not null by this time.
      /// </summary>
      /// <returns>An array of tasks to wait on before the cmdlet is done. null if no
      /// tasks are needed to be waited on.</returns>
      protected override List<TaskInterop> DoWork(VIAutomation client, List<VIObjectCoreInterop> moList)
      {
         var serversToDisconnect = new List<VIServerInterop>();
         // If the server was not specified in the command line, get it from the
         // $global:DefaultVIServer variable
         if (null == moList)
         {
            // With no server given, exactly one default server is required; two or more is
            // ambiguous and none means there is nothing to disconnect.
            var defaultServers = GetDefaultVIServerList();
            if (defaultServers.Count == 1)
            {
               VIServerInterop defaultServer = defaultServers[0];
               serversToDisconnect.Add(defaultServer);
               // The passed-in client is replaced so the checks below act on the default server's
               // own connection.
               client = defaultServer.Client;
            }
            else if (defaultServers.Count > 0)
            {
               // Several default servers stop the whole pipeline rather than silently picking one.
               VimException vie = ExceptionHelper.CreateClientSideException("Core_DisconnectVIServer_ServerNotSpecified", ErrorCategory.ResourceUnavailable, null, null, typeof(VimException), ResourceHelper.ResourceService);
               throw ExceptionHelper.MakeDistributedTerminatingError(vie);
            }
            else
            {
               throw ExceptionHelper.CreateClientSideException("Core_DisconnectVIServer_NotConnectedError", ErrorCategory.ResourceUnavailable, null, null, typeof(ViServerConnectionException), ResourceHelper.ResourceService);
            }
         }
         else
         {
            serversToDisconnect = CommonUtil.DowncastList<VIObjectCoreInterop, VIServerInterop>(moList);
         }

         // Disconnect from each server in serversToDisconnect list
         foreach (VIServerInterop server in serversToDisconnect)
         {
            // A connection that has already dropped is reported as a non-terminating error, yet
            // its default-variable entries and registration are still removed so no stale session
            // remains.
            if (!client.ConnectivityService.IsConnected)
            {
               _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_DisconnectVIServer_DoWork_ServerNotConnected", ErrorCategory.ResourceUnavailable, server, null, typeof(InvalidState), ResourceHelper.ResourceService, null, server.Name));
               RemoveServerFromDefaultVIServerVariables(server);
               // Unregister connection even though already disconnected as the connection object would have been returned
               // from ViCoreService.ClientManager.CreateClient() call.
               CoreServiceFactory.CoreService.ConnectionService.UnregisterConnection(client.ConnectionId);
               // There is no live session to disconnect, so the confirmation prompt and ref count
               // are skipped for this server.
               continue;
            }

            // Get the target
            string target = string.Format("User: {0}, Server: {1}, Port: {2}",
               client.ConnectivityService.CurrentUserSession.UserName,
               client.ConnectivityService.ServerAddress,
               server.Port);
            // Should we process this target? Under normal operation (the cmdlet is called without -whatif
            // or -confirm) we will.
            if (ShouldProcess(target, _opName))
            {
               // If Force flag is not specified, we may need to decrement the ref count.
               if (client.RefCount > 1 && !Force)
               {
                  // Decrement the ref count on the client. The first time the server is
                  // connected to, this will be set to one.
                  lock (client)
                  {
                     // The decrement happens under a lock on the client so concurrent callers
                     // sharing it do not lose a count; continue leaves the session open.
                     client.RefCount--;
                     continue;
                  }
               }
               // Variables are cleared and the connection unregistered before Disconnect, so the
               // session variables are already free of this server when Disconnect runs.
               RemoveServerFromDefaultVIServerVariables(server);
               CoreServiceFactory.CoreService.ConnectionService.UnregisterConnection(client.ConnectionId);
               client.ConnectivityService.Disconnect();
            }
         }

         // An empty list, never null, tells the base class there are no tasks to wait for.
         return new List<TaskInterop>();
      }

      /// <summary>
      /// This runs after all pipeline input and sweeps again, since a server can also drop or reach
      /// a zero ref count outside the branch in DoWork.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         base.EndProcessingErrorHandled();
         List<VIServerInterop> servers;
         if (Server == null)
            servers = GetDefaultVIServerList();
         else
         {
            servers = new List<VIServer>(Server).ConvertAll(
               input => (VIServerInterop)input);
         }

         foreach (var server in servers)
         {
            // If we disconnected from a server sometime during this cmdlet (or were disconnected)
            // we need to clean up the $global:DefaultVIServers and $global:DefaultVIServer variables.
            if (!server.IsConnected || server.RefCount < 1)
            {
               RemoveServerFromDefaultVIServerVariables(server);
            }
         }
      }

      #region Overriden methods

      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(Server);
         }
      }

      protected override void GetMoListFromCmdletParameter(out IList<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop> moList, out string parameterName, out bool isScalarCmdlet)
      {
         moList = MoHelper.ConvertToVersion<EvteTo.VimAutomation.Sdk.Interop.V1.VIObjectCoreInterop>(this.Server);
         parameterName = "Server";
         isScalarCmdlet = false;
      }

      protected override Type[] AffectedObjectTypes
      {
         get
         {
            return null;
         }
      }

      #endregion

      #endregion

      /// <summary>
      /// A missing variable yields an empty list, so callers only need to test Count.
      /// </summary>
      private List<VIServerInterop> GetDefaultVIServerList()
      {
         VIServerInterop[] defaultServers = SessionStateManager.GetDefaultVISeversFromPSVariable(SessionState);
         if (null == defaultServers)
         {
            return new List<VIServerInterop>();
         }
         return new List<VIServerInterop>(defaultServers);
      }

      private void RemoveServerFromDefaultVIServerVariables(VIServer server)
      {
         // The single default variable is cleared only when it holds this very object, checked by
         // reference; other entries are left to the list removal below.
         if (ReferenceEquals(server, SessionStateManager.GetDefaultVISeverFromPSVariable(SessionState)))
         {
            SessionStateManager.ClearDefaultVISeverPSVariable(SessionState);
         }
         SessionStateManager.RemoveServerFromDefaultVISeversPSVariable(server, SessionState, Host);
      }
   }
}

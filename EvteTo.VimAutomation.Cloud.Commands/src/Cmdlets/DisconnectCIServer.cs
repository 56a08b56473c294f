/*
 * Disconnects from vCloud servers named in the Server parameter, or from the single default server
 * when none is given. DoWork settles which servers to act on, then checks each one against the
 * client the base class passes in. A connected client is only disconnected when this is the last
 * session using it or Force is set; otherwise its RefCount is lowered by one. Each server that is
 * disconnected, or found not connected, is unregistered from the core connection service and
 * removed from the session's default cloud servers variable. EndProcessingErrorHandled then drops
 * any listed server that is no longer connected or has no references left.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;

using EvteTo.VimAutomation.Cloud.Interop;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.Task;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using CIV1 = EvteTo.VimAutomation.Cloud.Interop.V1;
using VE = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
   /// <summary>
   /// With ConfirmImpact High, PowerShell's default ConfirmPreference makes ShouldProcess prompt
   /// before each disconnect unless -Confirm:$false is passed.
   /// </summary>
   [Cmdlet(VerbsCommunications.Disconnect, "CIServer", SupportsShouldProcess = true, ConfirmImpact = ConfirmImpact.High)]
   public class DisconnectCIServer : CIBaseCmdlet
   {
      #region Members

      private CIServer[] _server;
      private bool _force;
      /// <summary>
      /// Resource string used as the action text in each ShouldProcess call; it is set once in the
      /// constructor.
      /// </summary>
      private readonly string _opName;

      #endregion

      #region Parameters and properties

      /// <summary>The vCloud server to disconnect from.</summary>
      [ObnArgumentTransformation(typeof(CIServer))]
      [Parameter(Position = 0, ValueFromPipeline = true)]
      [ValidateNotNullOrEmpty]
      public CIServer[] Server
      {
         get { return _server; }
         set { _server = value; }
      }

      /// <summary>Disconnect even if more sessions use the server connection.</summary> 
      [Parameter]
      public SwitchParameter Force
      {
         get { return _force; }
         set { _force = value; }
      }

      /// <summary>
      /// Lets the base class find the connections to dispatch on from the Server parameter; this is
      /// null when Server is not bound.
      /// </summary>
      public override List<VIConnection> ConnectionListFromParameter
      {
         get
         {
            return GetConnectionListFromParameter(this.Server);
         }
      }

      /// <summary>
      /// Null input gives null rather than an empty list, so callers can tell an unbound parameter
      /// from an empty one; each server is added as-is, since a CIServer is used here as a
      /// VIConnection.
      /// </summary>
      protected internal static List<VIConnection> GetConnectionListFromParameter(CIServer[] servers)
      {
         List<VIConnection> connectionList = null;
         if (servers != null)
         {
            connectionList = new List<VIConnection>();
            foreach (CIServer server in servers)
            {
               connectionList.Add(server);
            }
         }
         return connectionList;
      }

      #endregion

      #region Method overrides

      /// <summary>
      /// Passes Server on as the managed-object list, so DoWork sees a null list when Server is not
      /// bound and then falls back to the default servers.
      /// </summary>
      protected override void GetMoListFromCmdletParameter(out IList<VIObjectCoreInterop> moList, out string parameterName, out bool isScalarCmdlet)
      {
         moList = MoHelper.ConvertToVersion<VIObjectCoreInterop>(Server);
         parameterName = "Server";
         isScalarCmdlet = false;
      }

      #endregion

      #region Constructors

      /// <summary>
      /// Reads the operation name once so every ShouldProcess call in this instance uses the same
      /// text.
      /// </summary>
      public DisconnectCIServer()
      {
         _opName = Strings.Core_DisconnectCIServer_Ctor_OperationName;
      }

      #endregion

      #region Construction logic

      protected override ConnectionDispatchHelper CreateConnectionDispatchHelper(WriteNonTerminatingErrorDelegate writeNonTerminatingErrorDelegate)
      {
         return new ConnectionDispatchHelper(writeNonTerminatingErrorDelegate, false);
      }

      /// <summary>
      /// Builds the list of servers to disconnect and then handles each one in turn; no tasks are
      /// produced, so an empty list is always returned.
      /// </summary>
      protected override List<TaskInterop> DoWork(CIClient client, List<VIObjectCoreInterop> moList)
      {
         //need to get the servers first !! but which client to use --> pick the default if there is one
         List<CIServerInterop> serverInteropList = new List<CIServerInterop>();

         // With no Server argument, the default servers stored in the session decide the target.
         if (moList == null)
         {
            List<CIServerInterop> defaultServerSInteropList = GetDefaultCloudServerList();

            // Exactly one default, for example a single connected server, is taken as the target,
            // and its own client replaces the one passed in.
            if (defaultServerSInteropList.Count == 1)
            {
               //single default server, so that's what we will disconnect
               CIServerInterop defaultServer = defaultServerSInteropList[0];
               serverInteropList.Add(defaultServer);
               client = defaultServer.Client;
            }
            else if (defaultServerSInteropList.Count > 0)
            {

               //multiple default servers, so we don't know which one the user wants to disconnect, so throw error
               VE.VimException vimException = ExceptionHelper.CreateClientSideException("Core_DisconnectCIServer_ServerNotSpecified", 
                                             VE.ErrorCategory.InvalidOperation, null, null, typeof(VE.VimException), ResourceHelper.ResourceService);
               // Two or more defaults make the target ambiguous, so this stops the pipeline
               // instead of guessing.
               throw ExceptionHelper.MakeDistributedTerminatingError(vimException);
            }
            else // no server connections
            {
               // No default servers at all means there is nothing to disconnect.
               throw ExceptionHelper.CreateClientSideException("Core_DisconnectCIServer_NotConnectedError",
                  VE.ErrorCategory.InvalidOperation, null, null, typeof(VE.ViServerConnectionException), ResourceHelper.ResourceService);
            }
         }
         else
         {
            // Explicit Server values arrive as core objects and are downcast to the cloud server
            // type.
            serverInteropList = CommonUtil.DowncastList<VIObjectCoreInterop, CIServerInterop>(moList);
         }

         foreach (CIServerInterop serverInterop in serverInteropList)
         {
            // A client that is already disconnected gets a non-terminating error, but its session
            // bookkeeping is still cleared so that stale entries do not stay behind.
            if (!client.ConnectivityService.IsConnected)
            {
               _messageHelper.WriteNonTerminatingError(ExceptionHelper.CreateClientSideException("Core_DisconnectCIServer_DoWork_ServerNotConnected",            
                  VE.ErrorCategory.InvalidOperation, serverInterop, null, typeof(InvalidState), ResourceHelper.ResourceService, null, serverInterop.Name));

               //remove from list 
               SessionStateManager.RemoveServerFromDefaultCloudSeversPSVariable(serverInterop, this.SessionState, this.Host);

               // Frees the connection id even though no disconnect call is made.
               CoreServiceFactory.CoreService.ConnectionService.UnregisterConnection(client.ConnectionId);
            }
            else
            {
               String targetName = string.Format("User: {0}, Server: {1}, Port: {2}", client.ConnectivityService.LoggedInUser, client.ConnectivityService.ServerName,
                  serverInterop.Port); 
               
               // Confirmation comes before the reference check, so a prompt can appear even when
               // the outcome is only a lower RefCount.
               if (ShouldProcess(targetName, _opName))
               {
                     // Example: with RefCount 3 and no Force, RefCount becomes 2 and the session
                     // stays open; with Force, or with RefCount 1, the code below disconnects.
                     if (client.RefCount > 1 && !Force)
                     {
                        // RefCount is changed under a lock on the client, so other users of the
                        // same client do not lose updates.
                        lock (client)
                        {
                           client.RefCount--;
                        }
                        continue;
                     }

                     // Disconnects first, then zeroes the count and clears the registration, so
                     // later lookups no longer find this connection.
                     client.ConnectivityService.Disconnect();
                     lock (client)
                     {
                        client.RefCount = 0;
                     }

                     CoreServiceFactory.CoreService.ConnectionService.UnregisterConnection(client.ConnectionId);

                     // remove from list
                     SessionStateManager.RemoveServerFromDefaultCloudSeversPSVariable(serverInterop, this.SessionState, this.Host);
               }
            }
         }
         return new List<TaskInterop>();
      }

      /// <summary>
      /// Runs after all input has been processed, to tidy the default servers variable once the
      /// disconnects are done.
      /// </summary>
      protected override void EndProcessingErrorHandled()
      {
         // Get list of servers to check
         base.EndProcessingErrorHandled();

         List<CIServerInterop> serverList;

         if (this.Server == null)
         {
            serverList = GetDefaultCloudServerList();
         }
         else
         {
            // Each bound CIServer is cast straight to the interop type so its IsConnected and
            // RefCount can be read.
            serverList = new List<CIServer>(this.Server).ConvertAll<CIServerInterop>(delegate(CIServer input) { return (CIServerInterop)input; });
         }

         // Remove any non-existing connection, or connection that reached 0 references
         foreach (CIServerInterop serverInterop in serverList)
         {
            // A server that is still connected and has RefCount of at least 1, such as one only
            // decremented above, stays in the defaults.
            if (!serverInterop.IsConnected || serverInterop.RefCount < 1)
            {
               SessionStateManager.RemoveServerFromDefaultCloudSeversPSVariable(serverInterop, this.SessionState, this.Host);
            }
         }
      }

      /// <summary>
      /// Returns an empty list instead of null when the session variable holds no servers, so
      /// callers can rely on Count.
      /// </summary>
      private List<CIServerInterop> GetDefaultCloudServerList()
      {
         CIServerInterop[] serverArray = SessionStateManager.GetDefaultCloudSeversFromPSVariable(this.SessionState);

         if (serverArray == null)
         {
            return new List<CIServerInterop>();
         }

         return new List<CIServerInterop>(serverArray);
      }
      #endregion
   }
}

/*
 * Implements the connection provider by delegating each call to the ClientManager reached through
 * the static ViCoreServiceFactory.ViCoreService, keeping no state of its own.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   using EvteTo.VimAutomation.Sdk.Interop.V1;

   internal class ConnectionCoreServiceProviderImpl : ConnectionCoreServiceProviderInterop
   {
      #region IConnectionCoreServiceProvider Members

      /// <summary>
      /// Wraps the single address in a one-element array and returns only the first connection in
      /// the list; an empty list makes the indexer throw ArgumentOutOfRangeException.
      /// </summary>
      public VIConnection ConnectViServer(
         string address,
         int port,
         string protocol,
         string userName,
         string password,
         CredentialPromptCallback credentialPromptCallback
      )
      {
         List<VIServerInterop> connections = ViCoreServiceFactory.ViCoreService.ClientManager.ConnectViServer(
            new string[] {address},
            port,
            protocol,
            userName, 
            password,
            null,
            null,
            credentialPromptCallback,
            null);

         return connections[0];
      }
    
      /// <summary>
      /// An unknown connection id is ignored without error.
      /// </summary>
      public void DisconnectViServer(string connectionId)
      {
         var client = ViCoreServiceFactory.ViCoreService.ClientManager.TryGetClientByConnectionId(connectionId);
         if (client != null)
            client.ConnectivityService.Disconnect();
      }

      /// <summary>
      /// Uses the same ClientManager call as ConnectViServer, but with user name and password null
      /// and the session secret passed instead, so no credential prompt callback is supplied
      /// either.
      /// </summary>
      public VIConnection DuplicateViServerConnection(
         string address,
         int port,
         string protocol,
         string sessionSecret)
      {
         List<VIServerInterop> connections = ViCoreServiceFactory.ViCoreService.ClientManager.ConnectViServer(
            new string[] { address },
            port,
            protocol,
            null,
            null,
            sessionSecret,
            null,
            null,
            null);

         return connections[0];
      }

      #endregion
   }
}

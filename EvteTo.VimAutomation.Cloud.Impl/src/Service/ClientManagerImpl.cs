/*
 * Keeps a registry of cloud clients keyed by connection id and builds server objects on top of
 * them. Both ConnectCloudServer overloads reuse a registered client that is still connected when
 * the ids match, and otherwise use a newly connected one. Each call then increments that client's
 * RefCount under a lock, wraps the client in a CIServerImpl and passes both to
 * RegisterClientServer. RegisterClientServer swaps out any core connection with the same server Id
 * and records the client in the map.
 */
namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service {
    using System;
    using System.Collections.Generic;
    using System.Net.Security;

    using EvteTo.VimAutomation.Cloud.Util10;

    using EvteTo.VimAutomation.Cloud.Interop.V1;
    using EvteTo.VimAutomation.Cloud.Interop.Service.V1;
    using EvteTo.VimAutomation.Sdk.Interop.V1;

    using EvteTo.VimAutomation.Sdk.Types.V1;

    internal class ClientManagerImpl : ClientManager {
        #region Properties

        public List<CIClient> ClientList {
            get {
                // Returns a new list built from the map's values, so callers can change it without
                // touching the map.
                return new List<CIClient>(_connectionIdClientMap.Values);
            }
        }

        /// <summary>
        /// Keyed by client.ConnectionId. An entry for a disconnected client stays until a later
        /// registration overwrites it.
        /// </summary>
        protected Dictionary<string, CIClient> _connectionIdClientMap = new Dictionary<string, CIClient>();

        #endregion

        #region Public methods

        public CIClient GetClientByConnectionId(string connectionId) {
            CIClient client;
            // Yields null when the id is not registered.
            _connectionIdClientMap.TryGetValue(connectionId, out client);
            return client;
        }

        public string GetClientConnectionId(string serverUrl, int port, string organization, string username) {
            // Username and organization are lowercased but serverUrl is not. For example, "Admin",
            // "Org", "host" and 443 give "admin:org@host:443", appended as a CIServer RDN under
            // the root DN.
            return DistinguishedName.AppendRdn(DistinguishedName.RootDn, "CIServer",
                string.Format("{0}:{1}@{2}:{3}", username.ToLower(), organization.ToLower(), serverUrl, port));
        }

        public EvteTo.VimAutomation.Cloud.Interop.V1.CIServerInterop ConnectCloudServer(
            string serverUrl, string protocol, int port, string organization, string username, string password,
            RemoteCertificateValidationCallback certificateValidationCallback) {
            // Check if there is an open connection to the same cloud service.
            var clientConnectionId = GetClientConnectionId(serverUrl, port, organization, username);
            var client = GetClientByConnectionId(clientConnectionId);
            // A registered client that has lost its connection is replaced rather than reused.
            if (client == null || !client.ConnectivityService.IsConnected) {
                // No usable client exists, so open a new one
                client = new CIClientImpl();
                client.ConnectivityService.ConnectCloudServer(
                    serverUrl, protocol, port, organization, username, password, certificateValidationCallback);
            }
            lock (client) {
                client.RefCount++;
            }
            var server = new CIServerImpl(serverUrl, client, ((CIClientImpl)client).ConnectivityService.ViewCloudServer);

            RegisterClientServer(client, server);
            return server;
        }

        public EvteTo.VimAutomation.Cloud.Interop.V1.CIServerInterop ConnectCloudServer(
            string serverUrl, string protocol, int port, string sessionId,
            RemoteCertificateValidationCallback certificateValidationCallback) {
            // The connection id is only known after connecting, so a client is connected first and
            // dropped in favour of a matching live client if one is registered.
            CIClient client = new CIClientImpl();
            client.ConnectivityService.ConnectCloudServer(
                serverUrl, protocol, port, sessionId, certificateValidationCallback);
            var currentClient = GetClientByConnectionId(client.ConnectionId);
            if (currentClient != null && currentClient.ConnectivityService.IsConnected) {
                client = currentClient;
            }
            lock (client) {
                client.RefCount++;
            }
            var server = new CIServerImpl(serverUrl, client, ((CIClientImpl)client).ConnectivityService.ViewCloudServer);

            RegisterClientServer(client, server);
            return server;
        }

        public void RegisterClientServer(CIClient client, CIServerInterop server) {
            // Copies the current connection list before checking it for the new server's Id.
            var connectedServers = new List<VIConnection>(CoreServiceFactory.CoreService.ConnectionService.ConnectionList);

            var duplicateServers = connectedServers.Exists(connection => connection.Id == server.Id);
            if (duplicateServers) {
                // We might have a duplicate PowerShell object, but PowerCLI will still work properly 
                // because the instance contained in the connection will not be the same    
                CoreServiceFactory.CoreService.ConnectionService.UnregisterConnection(server.Id);
            }
            
            // Indexer assignment overwrites any earlier client registered under the same id.
            _connectionIdClientMap[client.ConnectionId] = client;
            CoreServiceFactory.CoreService.ConnectionService.RegisterConnection(server);
            
        }

        #endregion
    }
}

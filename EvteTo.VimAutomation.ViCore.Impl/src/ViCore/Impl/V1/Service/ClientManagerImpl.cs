/*
 * Tracks which client type serves which API version and which client object belongs to which
 * server connection, and opens those connections. The constructor registers API providers by
 * namespace and version, and GetClientType falls back to the 2.0 type when a lookup misses.
 * ConnectViServer logs in with the default client, logs in again with a newer API when the server
 * offers one, and fetches optional extension data. RegisterClientServer stores the client in
 * _connectionIdClientMap and the server in the shared connection service, and the list and lookup
 * members read those two stores.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;

using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{

   /// <summary>
   /// Implements ClientManager; the server objects it creates and registers are VIServerImpl
   /// instances.
   /// </summary>
   internal class ClientManagerImpl :
       ClientManager
    {
        private const int DEFAULT_HTTP_PORT = 80;
        private const int DEFAULT_HTTPS_PORT = 443;

        #region Constructors

        public ClientManagerImpl()
        {
            // -1 marks _leastApi as unset so the first RegisterApiProvider call always replaces
            // it.
            _leastApi.ApiVersion = -1;

            _clientNamespaceMapping = new Dictionary<string, Type>();
            _clientVersionMapping = new Dictionary<float, Type>();

            // All four entries map to VimClient; afterwards _leastApi is vim2 at 2.0, since each
            // later version is higher. Dictionary.Add throws on a repeated namespace or version.
            RegisterApiProvider("vim2", 2.0f, typeof(VimClient));
            RegisterApiProvider("VimApi_21", 2.1f, typeof(VimClient));
            RegisterApiProvider("VimApi_25", 2.5f, typeof(VimClient));
            RegisterApiProvider("VimApi_40", 4.0f, typeof(VimClient));
        }
        #endregion // Constructors

        public System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop> ConnectViServer(System.Collections.Generic.IList<string> server, System.Nullable<int> port, string protocol, string user, string password, string sessionId, EvteTo.VimAutomation.Sdk.Interop.V1.CredentialPromptCallback credentialPromptCallback, EvteTo.VimAutomation.ViCore.Interop.V1.Service.ServerConnectedCallback callback) {
            return ConnectViServer(server, port, protocol, user, password, sessionId, null, credentialPromptCallback, callback);
        }
        public System.Collections.Generic.List<EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop> ConnectViServer(System.Collections.Generic.IList<string> server, System.Nullable<int> port, string protocol, string user, string password, string sessionId, EvteTo.VimAutomation.ViCore.Interop.V1.Certificate.IViServerCertificateValidationManager certificateValidator, EvteTo.VimAutomation.Sdk.Interop.V1.CredentialPromptCallback credentialPromptCallback, EvteTo.VimAutomation.ViCore.Interop.V1.Service.ServerConnectedCallback callback) {
            var connectedServers = new List<VIServerInterop>();
            // Used only for VIServerImpl and the log message; the logins below get the nullable
            // port as given. Example: no port with "https" gives 443, and an unknown protocol
            // gives 0. protocol must not be null when port has no value.
            var serverPort = port.HasValue ? port.Value : GetDefaultProtocolPort(protocol);

            for (var eachServerIndex = 0; eachServerIndex < server.Count; eachServerIndex++)
            {
                // Each server is handled on its own; a failed login skips it and the loop goes on.
                var eachServer = server[eachServerIndex];
                VIAutomation viAutomationClient = null;
                var isNewSessionCreated = false;
                // Log in with the default client.

                try
                {
                    // -1 asks for the default client. user and password are passed by ref, so
                    // values the login substitutes carry into the logins for later servers in this
                    // loop.
                    viAutomationClient = ServerLoginHelper.DoLogin(-1, eachServer,
                                                                           port, protocol,
                                                                           ref user, ref password,
                                                                           sessionId, true,
                                                                           certificateValidator,
                                                                           out isNewSessionCreated,
                                                                           credentialPromptCallback);
                }
                catch (VimException vimException)
                {
                    // The error is reported, viAutomationClient stays null, and the server is left
                    // out of the result.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(vimException);
                }

                if (viAutomationClient != null)
                {
                    var apiInfo = viAutomationClient.ConnectivityService.GetApiInfo();
                    // A second login happens only when the server's API version is higher than the
                    // one the default client implements; exceptions from it are not caught here.
                    if (apiInfo.ApiVersion > viAutomationClient.ConnectivityService.GetImplementedApi().ApiVersion)
                    {
                        var serverConnectionWithBestMatchApi = ServerLoginHelper.DoLogin(apiInfo.ApiVersion,
                                                                                             eachServer,
                                                                                             port, protocol,
                                                                                             ref user, ref password,
                                                                                             sessionId, false,
                                                                                             certificateValidator,
                                                                                             out isNewSessionCreated,
                                                                                             credentialPromptCallback);

                        if (serverConnectionWithBestMatchApi != null)
                        {
                            //Dispose the client connection with outdated api version if session is started from config file.
                            if (string.IsNullOrEmpty(sessionId) && !isNewSessionCreated)
                            {
                                // When a session id was supplied or a new session was created, the
                                // first connection is not disconnected here.
                                viAutomationClient.ConnectivityService.Disconnect();
                            }

                            // If the second login returns null, the default-client connection is
                            // kept.
                            viAutomationClient = serverConnectionWithBestMatchApi;
                        }
                    }
                    var serviceInstanceExtensionData = GetVIServerExtensionData(viAutomationClient);

                    // The session key comes from the client's current user session, so the login
                    // must have set one up.
                    var viServer = new VIServerImpl(eachServer, serverPort,
                        viAutomationClient.ConnectivityService.CurrentUserSession.SoapSessionKey,
                        viAutomationClient, serviceInstanceExtensionData);

                    // Registration comes before the callback, so the callback sees the server
                    // already in the connection service.
                    RegisterClientServer(viAutomationClient, viServer);

                    connectedServers.Add(viServer);

                    if (callback != null)
                    {
                        callback(viServer);
                    }
                    // Writes the SOAP log gathered by the logging interceptor as debug output,
                    // then a success message with the server and the computed port.
                    ExceptionHelper.WriteDebug("EvteTo.VimAutomation.ViCore.Impl.V1.Service.ClientManagerImpl.ConnectViServer.WriteDebug", EvteTo.VimAutomation.Logging.SoapInterceptor.LoggingHelper.ReadLog());
                    ExceptionHelper.WriteDebug("Core_GetViServer_ProcessRecord_SuccessfulLogin", string.Format(ResourceHelper.ResourceService.GetString("Core_GetViServer_ProcessRecord_SuccessfulLogin"), eachServer, serverPort));
                }
            }
            // Holds only servers whose login returned a client; it may be empty.
            return connectedServers;
        }
        public EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop ConnectViServer(string protocol, string server, int port, string sessionId, EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation clientToUse) {
            // Delegates with no certificate validator.
            return ConnectViServer(protocol, server, port, sessionId, clientToUse, null);
        }
        public EvteTo.VimAutomation.ViCore.Interop.V1.VIServerInterop ConnectViServer(string protocol, string server, int port, string sessionId, EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation clientToUse, EvteTo.VimAutomation.ViCore.Interop.V1.Certificate.IViServerCertificateValidationManager certificateValidator) {
            VIServerImpl serverConnection = null;

            // For the length of the block, errors go through the standard error callback, with any
            // Exception transformed to the highest severity; this covers failures in LoadSession
            // and in registration.
            using (var systemStandardErrorCallBack = new ErrorCallbackScope((ErrorCallback)new StandardErrorCallback().SetTransformation(typeof(Exception), VimExceptionSeverity.HighestSeverity))) {
                // Loads an existing session id into the supplied client instead of logging in.
                clientToUse.ConnectivityService.LoadSession(protocol, server, port, sessionId, certificateValidator);

                var serviceInstanceExtensionData = GetVIServerExtensionData(clientToUse);
                // Unlike the list overload, the given sessionId is stored as the server's session
                // key.
                serverConnection = new VIServerImpl(server, port, sessionId,
                                                    clientToUse, serviceInstanceExtensionData);
                RegisterClientServer(clientToUse, serverConnection);
            }
            return serverConnection;
        }
        private static EvteTo.Vim.ServiceInstance GetVIServerExtensionData(EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation clientToUse) {
            EvteTo.Vim.ServiceInstance serviceInstanceExtensionData = null;

            // A null filter means there is no extension data metadata, and null is returned.
            var vIServerExtensionDataFilter = EvteTo.VimAutomation.ViCore.Util10.CustomizationMetadataHelper.GetHintPathForType(typeof(VIServerImpl));

            if (vIServerExtensionDataFilter != null)
            {
                // The cast requires the client's ConnectivityService to be
                // ConnectivityServiceImpl; any other implementation throws InvalidCastException.
                var vimClient = ((EvteTo.VimAutomation.ViCore.Impl.V1.Service.ConnectivityServiceImpl)clientToUse.ConnectivityService).ViNetClient;

                // A managed object reference whose type and value are both "ServiceInstance"
                // addresses the service root object.
                var serviceInstanceMoRef = new EvteTo.Vim.ManagedObjectReference();
                serviceInstanceMoRef.Type = "ServiceInstance";
                serviceInstanceMoRef.Value = "ServiceInstance";
                serviceInstanceExtensionData = new EvteTo.Vim.ServiceInstance(vimClient, serviceInstanceMoRef);
                try
                {
                    // Fetches only the properties named by the filter.
                    serviceInstanceExtensionData.UpdateViewData(vIServerExtensionDataFilter.ToArray());
                }
                catch (Exception e)
                {
                    // The failure is reported rather than thrown, and the object is still
                    // returned, possibly without fetched data.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(clientToUse.ErrorService.ConvertRawServerException("Client20_ClientManagerImpl_ConnectViServer_ExtensionData_ViError", e));
                }
            }
            return serviceInstanceExtensionData;
        }
        #region ClientManager Members

        public string DefaultVIServerVariableName
        {
            [DebuggerStepThrough]
            get
            {
                return "DefaultVIServer";
            }
        }

        public Type GetClientType(string apiNamespace)
        {
            // Unknown namespaces fall back to the 2.0 type, which is VimClient with the
            // constructor's registrations.
            if (!_clientNamespaceMapping.ContainsKey(apiNamespace))
            {
                return DefaultClientType;
            }

            return (_clientNamespaceMapping[apiNamespace]);
        }

        public Type GetClientType(float apiVersion)
        {
            // The lookup uses exact float equality, e.g. 4.0f matches but 4.1f falls back to the
            // default type.
            if (!_clientVersionMapping.ContainsKey(apiVersion))
            {
                return DefaultClientType;
            }

            return (_clientVersionMapping[apiVersion]);
        }

        public Type GetLeastClientType()
        {
            // _leastApi.ApiNamespace is "vim2" after construction, so this returns VimClient.
            return GetClientType(_leastApi.ApiNamespace);
        }

        public VIServerInterop GetServer(VIAutomation client)
        {
            // client must not be null; the lookup uses its ConnectionId in the shared connection
            // service.
            return GetServerByConnectionId(client.ConnectionId);
        }

        public VIServerInterop GetServerByConnectionId(string connectionId)
        {
            return (VIServerInterop)CoreServiceFactory.CoreService.ConnectionService.GetConnection(connectionId);
        }

        /// <summary>
        /// Returns the client associated with the given connectionId.
        /// </summary>
        /// <param name="connectionId">The connection id of the client we 
        /// were previously connected.</param>
        /// <returns>The client associated with the given connection id.</returns>
        public VIAutomation GetClientByConnectionId(string connectionId)
        {
            VIAutomation vAClient;
            // A missing id leaves vAClient null, so null is returned; a null id makes the
            // dictionary throw ArgumentNullException.
            _connectionIdClientMap.TryGetValue(connectionId, out vAClient);
            return vAClient;
        }

        /// <summary>
        /// Like <see cref="GetClientByConnectionId"/> but throws an exception if the 
        /// client is not found.
        /// </summary>
        /// <param name="connectionId"></param>
        /// <returns></returns>
        public VIAutomation TryGetClientByConnectionId(string connectionId)
        {
            VIAutomation vAClient;
            _connectionIdClientMap.TryGetValue(connectionId, out vAClient);
            if (vAClient == null)
            {
                // The exception message includes the id that was not found.
                throw new IndexOutOfRangeException(string.Format(Strings.ViCore_ClientManager_ClientNotFound, connectionId));
            }
            return vAClient;
        }

        /// <summary>
        /// Returns the client list of all currently connected VIServers
        /// </summary> 
        public List<VIAutomation> ClientList
        {
            get
            {
                // A new list on each call, so callers can change it without touching the map;
                // disconnected clients are included.
                return new List<VIAutomation>(_connectionIdClientMap.Values);
            }
        }

        /// <summary>
        /// Gets the list of all of the currently conected clients
        /// </summary>
        /// <returns></returns>
        internal List<VIAutomation> GetConnectedClientList()
        {
            List<VIAutomation> connectedClients = new List<VIAutomation>();
            foreach (var vAClient in _connectionIdClientMap.Values)
            {
                // Checks IsConnected at the moment of the call.
                if (vAClient.ConnectivityService.IsConnected)
                {
                    connectedClients.Add(vAClient);
                }
            }
            return connectedClients;
        }

        /// <summary>
        /// Gets the list of all connected and disconnected servers. 
        /// </summary>
        /// <returns></returns>
        public static List<VIServerInterop> GetServerList()
        {
            List<VIServerInterop> viServerList = new List<VIServerInterop>();

            foreach (var viServer in CoreServiceFactory.CoreService.ConnectionService.ConnectionList)
            {
                // Only VIServerInterop connections are included, connected or not.
                if (viServer is VIServerInterop)
                {
                    viServerList.Add((VIServerInterop)viServer);
                }
            }
            return viServerList;

        }

        /// <summary>
        /// Returns the list of all of the connected VIServers.
        /// </summary>
        public List<VIServerInterop> ConnectedServerList
        {
            get
            {
                List<VIServerInterop> connectedViServers = new List<VIServerInterop>();

                foreach (var viServer in CoreServiceFactory.CoreService.ConnectionService.ConnectionList)
                {
                    // Same type check as GetServerList, plus IsConnected.
                    if (viServer is VIServerInterop && viServer.IsConnected)
                    {
                        connectedViServers.Add((VIServerInterop)viServer);
                    }
                }
                return connectedViServers;
            }
        }

        /// <summary>
        /// Gets the last connected vi server
        /// </summary>
        public VIServerInterop LastConnectedServer
        {
            get
            {
                VIServerInterop server = null;
                // Null or empty until RegisterClientServer runs. The field is static, so it holds
                // the latest registration made by any instance.
                if (!string.IsNullOrEmpty(_lastConnectionId))
                {
                    server = (VIServerInterop)CoreServiceFactory.CoreService.ConnectionService.GetConnection(_lastConnectionId);
                }
                return server;
            }
        }
        #endregion

        /// <summary>
        /// Registers the Client-Server pair so in the future when calling 
        /// VIA.ConnectViServer can use the appropriate VIA class.
        /// </summary>
        /// <param name="client">The client object.</param>
        /// <param name="server">The server object.</param>
        public void RegisterClientServer(VIAutomation client, VIServerInterop server)
        {
            // Snapshot of the connection list, used only for the existence check.
            List<VIConnection> viServerList = new List<VIConnection>(
                CoreServiceFactory.CoreService.ConnectionService.ConnectionList);

            // Servers are matched by Id, so a reconnect to the same server counts as registered.
            bool alreadyRegistered = viServerList.Exists(
                delegate(VIConnection connection) { return connection.Id == server.Id; }
                );


            // If the connection is present in the server list, we want to rebuild the map, since the 
            // server could have been connected to a different client.
            if (alreadyRegistered)
                CoreServiceFactory.CoreService.ConnectionService.UnregisterConnection(server.Id);

            // Overwrites any client already stored under the same connection id.
            _connectionIdClientMap[client.ConnectionId] = client;

            // Runs after the unregister above, so a reconnect replaces the entry instead of
            // meeting an existing one.
            CoreServiceFactory.CoreService.ConnectionService.RegisterConnection(server);

            // LastConnectedServer looks this id up in the connection service.
            _lastConnectionId = client.ConnectionId;
        }

        /// <summary>
        /// Gets the default protocol port
        /// </summary>
        /// <param name="protocol"></param>
        /// <returns></returns>
        public static int GetDefaultProtocolPort(string protocol)
        {
            int port = 0;

            // Compares case-insensitively under the current culture; any other protocol leaves 0.
            if (protocol.Equals("http", StringComparison.CurrentCultureIgnoreCase))
            {
                port = DEFAULT_HTTP_PORT;
            }
            else if (protocol.Equals("https", StringComparison.CurrentCultureIgnoreCase))
            {
                port = DEFAULT_HTTPS_PORT;
            }
            return port;
        }

        private Type DefaultClientType
        {
            // The version 2.0 entry, which is VimClient after construction.
            get { return GetClientType(2f); }
        }

        private void RegisterApiProvider(string apiNamespace, float apiVersion, Type providerType)
        {
            ApiInfo info = new ApiInfo();
            info.ApiNamespace = apiNamespace;
            info.ApiVersion = apiVersion;
            RegisterApiProvider(info, providerType);
        }

        private void RegisterApiProvider(ApiInfo info, Type providerType)
        {
            _clientNamespaceMapping.Add(info.ApiNamespace, providerType);
            _clientVersionMapping.Add(info.ApiVersion, providerType);
            // Keeps the lowest registered version; the ApiVersion < 0 test catches the -1 set by
            // the constructor.
            if ((info.ApiVersion < _leastApi.ApiVersion) || (_leastApi.ApiVersion < 0))
            {
                _leastApi = info;
            }
        }

        /// <summary>
        /// Gets the client connection id. In the VI Connection it is defined that 
        /// name = DisplayName, Id= Parent.Selector, Core/VIServer/login@domain.com:port.
        /// </summary>
        public string GetClientConnectionId(string serverAddress, int portNum, string userName)
        {
            // Example: user "Admin", server "srv", port 443 gives the value "admin@srv:443" under
            // "VIServer" below the root. Only the user name is lowercased, and a null userName
            // throws.
            var clientConnectionId = DistinguishedName.RootDn;
            clientConnectionId = DistinguishedName.AppendRdn(
                clientConnectionId, 
                "VIServer", 
                string.Format("{0}@{1}:{2}", userName.ToLower(), serverAddress, portNum));
            return clientConnectionId;
        }


        private VIServer _defaultVIServerValue;
        private VIServer _firstDefaultVIServerValue;
        /// <summary>
        /// Lowest registered API; its ApiVersion is -1 until the first registration.
        /// </summary>
        protected ApiInfo _leastApi = new ApiInfo();

        /// <summary>
        /// Keyed by VIAutomation.ConnectionId and filled only by RegisterClientServer.
        /// </summary>
        protected Dictionary<string, VIAutomation> _connectionIdClientMap =
            new Dictionary<string, VIAutomation>();
        protected Dictionary<string, Type> _clientNamespaceMapping;
        protected Dictionary<float, Type> _clientVersionMapping;
        /// <summary>
        /// Static, so every instance shares the last connection id.
        /// </summary>
        protected static string _lastConnectionId;

        /// <summary>
        /// Gets or sets the DefaultVIServer value.
        /// </summary>
        public VIServer DefaultVIServerValue
        {
            get { return this._defaultVIServerValue; }
            set { this._defaultVIServerValue = value; }
        }

        /// <summary>
        /// Gets or sets the FirstDefaultVIServer value.
        /// </summary>
        public VIServer FirstDefaultVIServerValue
        {
            get { return this._firstDefaultVIServerValue; }
            set { this._firstDefaultVIServerValue = value; }
        }
    }
}

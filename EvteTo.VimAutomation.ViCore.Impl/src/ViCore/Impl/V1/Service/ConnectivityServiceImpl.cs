/*
 * Opens, reuses and closes one server connection for a client, and answers questions about the
 * connected server's API version and type. Login, LoginBySspi and LoadSession each build a
 * connection config and call Connect, which authenticates through Reconnect under a shared lock
 * and maps network, SOAP and other failures to client-side errors. Version checks encode a version
 * as major*1000000 + minor*1000 + revision and compare that number with either the session's
 * reported API version or the version list read from vimServiceVersions.xml next to the service
 * URL. Results of at-least checks are memoized per requested version and server version string.
 * Internal service content is fetched lazily through proxies that reuse the main service's URL,
 * timeout and cookies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Logging.SoapInterceptor;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using V1Certificate = EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using InteropApiVersion = EvteTo.VimAutomation.ViCore.Interop.V1.ApiVersion;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimException;
using CommonUtil = EvteTo.VimAutomation.Sdk.Util10.CommonUtil;
using InternalVimApi_41 = InternalVimApi_49;
using InternalVimApi_50 = InternalVimApi_51;
using System.Web.Services.Protocols;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.Vim;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Util10;
using System.Net.Sockets;
using System.Xml;
using ExceptionHelper = EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper;
using UserSession = EvteTo.VimAutomation.ViCore.Interop.V1.UserSession;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Keeps per-client connection state. _lockObject guards _connection across Connect, Disconnect,
   /// Reconnect, RefreshConnectionStatus and IsConnected. Config, error conversion and the client's
   /// own ConnectivityService are all reached through _client.
   /// </summary>
   public class ConnectivityServiceImpl
      : ConnectivityService
   {
      /// <summary>
      /// IsEmbeddedEsx compares this value with About.ProductLineId.
      /// </summary>
      internal const string ESXI_PRODUCT_ID = "embeddedEsx";
      /// <summary>
      /// Starts empty and is set only after a Login, LoginBySspi or LoadSession call returns.
      /// Disconnect does not clear it.
      /// </summary>
      private string _serverAddress = "";
      /// <summary>
      /// Stays null until Reconnect builds it. IsConnected treats both null and any state other
      /// than Connected as disconnected.
      /// </summary>
      private VimClientConnection _connection;
      /// <summary>
      /// Bit flags that ApiVersionSupported computes on first read, with None meaning not yet
      /// computed. Neither Disconnect nor Reconnect resets them.
      /// </summary>
      private InteropApiVersion _apiVersionSupported;

      /// <summary>
      /// Filled on first use by GetInternalVimService50 and reused by later calls. Nothing in this
      /// class clears it.
      /// </summary>
      private InternalVimApi_50.InternalServiceInstanceContent _internalServiceContent50;
      /// <summary>
      /// InternalVimApi_41 is an alias of InternalVimApi_49, so this field and
      /// _internalServiceContent41 hold the same type but are fetched and cached separately.
      /// </summary>
      private InternalVimApi_49.InternalServiceInstanceContent _internalServiceContent49;
      private InternalVimApi_41.InternalServiceInstanceContent _internalServiceContent41;
      /// <summary>
      /// Created once in the constructor and exposed by ViNetClient. Every server call in this
      /// class goes through its VimService or ServiceContent.
      /// </summary>
      private Vim.VimClient _vimClient;
      /// <summary>
      /// The owning client. Several members call back into their own public interface through
      /// _client.ConnectivityService rather than calling this instance directly.
      /// </summary>
      private readonly VimClient _client;
      private string _loggedInUser;
      /// <summary>
      /// Stays null until SupportedApiVersions is first read. An empty list marks a failed fetch,
      /// and because the list is no longer null the fetch is never retried.
      /// </summary>
      private List<string> _supportedApiVersions;
      /// <summary>
      /// Memo for IsApiVersionSupported(int, int?, int?). It is locked on itself because cmdlet
      /// tasks query it from several threads.
      /// </summary>
      private Dictionary<string, bool> _wildcardToApiVersionSupportedMap = new Dictionary<string, bool>();
      private readonly object _lockObject = new object();

      public ConnectivityServiceImpl(VimClient client)
      {
         _client = client;
         _vimClient = null;
         // Each supported service type is passed to SoapInterceptor.LogCallsFromType before the
         // VimClient instance is created.
         foreach (Type type in EvteTo.Vim.VimClient.GetSupportedVimServiceTypes())
         {
            SoapInterceptor.LogCallsFromType(type);
         }
         _vimClient = new EvteTo.Vim.VimClient();
      }

      public EvteTo.Vim.VimClient ViNetClient
      {
         get { return _vimClient; }
      }

      /// <summary>
      /// Builds a new internal service proxy that shares the main VimService's timeout, URL and
      /// cookie container, so its calls run under the existing session. The internal content is
      /// retrieved from the server only on the first call, and every later call returns the cached
      /// object. Call this only after connecting, because the URL and cookies come from the live
      /// session.
      /// </summary>
      internal void GetInternalVimService50(out InternalVimApi_50.InternalvimService internalVimService50, out InternalVimApi_50.InternalServiceInstanceContent internalServiceContent)
      {
         internalVimService50 = new InternalVimApi_50.InternalvimService();
         internalVimService50.Timeout = _vimClient.VimService.Timeout;
         internalVimService50.Url = _vimClient.VimService.Url;
         internalVimService50.CookieContainer = _vimClient.VimService.CookieContainer;

         // internal service content is a lazy property
         if (_internalServiceContent50 == null)
         {
            // The root ServiceInstance object is the target that RetrieveInternalContent is called
            // on.
            InternalVimApi_50.ManagedObjectReference instance = new InternalVimApi_50.ManagedObjectReference();
            instance.type = "ServiceInstance";
            instance.Value = "ServiceInstance";

            _internalServiceContent50 = internalVimService50.RetrieveInternalContent(instance);
         }
         internalServiceContent = _internalServiceContent50;
      }

      /// <summary>
      /// Same pattern as GetInternalVimService50: a new proxy on every call sharing the session's
      /// URL, timeout and cookies, with the content fetched once into _internalServiceContent49.
      /// </summary>
      internal void GetInternalVimService49(out InternalVimApi_49.InternalVimService internalVimService49, out InternalVimApi_49.InternalServiceInstanceContent internalServiceContent)
      {
         internalVimService49 = new InternalVimApi_49.InternalVimService();
         internalVimService49.Timeout = _vimClient.VimService.Timeout;
         internalVimService49.Url = _vimClient.VimService.Url;
         internalVimService49.CookieContainer = _vimClient.VimService.CookieContainer;

         // internal service content is a lazy property
         if (_internalServiceContent49 == null)
         {
            InternalVimApi_49.ManagedObjectReference instance = new InternalVimApi_49.ManagedObjectReference();
            instance.type = "ServiceInstance";
            instance.Value = "ServiceInstance";

            _internalServiceContent49 = internalVimService49.RetrieveInternalContent(instance);
         }
         internalServiceContent = _internalServiceContent49;
      }

      /// <summary>
      /// Same pattern again, cached in _internalServiceContent41. InternalVimApi_41 aliases
      /// InternalVimApi_49, so the proxy type matches GetInternalVimService49.
      /// </summary>
      internal void GetInternalVimService41(out InternalVimApi_41.InternalVimService internalVimService41, out InternalVimApi_41.InternalServiceInstanceContent internalServiceContent)
      {
         internalVimService41 = new InternalVimApi_41.InternalVimService();
         internalVimService41.Timeout = _vimClient.VimService.Timeout;
         internalVimService41.Url = _vimClient.VimService.Url;
         internalVimService41.CookieContainer = _vimClient.VimService.CookieContainer;

         // internal service content is a lazy property
         if (_internalServiceContent41 == null)
         {
            InternalVimApi_41.ManagedObjectReference instance = new InternalVimApi_41.ManagedObjectReference();
            instance.type = "ServiceInstance";
            instance.Value = "ServiceInstance";

            _internalServiceContent41 = internalVimService41.RetrieveInternalContent(instance);
         }
         internalServiceContent = _internalServiceContent41;
      }

      internal void RefreshConnectionStatus()
      {
         // The unlocked test skips the lock when no connection was ever made. The test is repeated
         // inside the lock because Disconnect may null the field in between.
         if (_connection != null)
         {
            lock (_lockObject)
            {
               if (_connection != null)
               {
                  _connection.RefreshConnectionStatus();
               }
            }
         }
      }

      internal bool VerifyUserPassword(string password)
      {
         // Uses string equality against the stored config password, so two null strings compare
         // equal.
         return (password == _client.Config.Password);
      }
      
      public UserSession CurrentUserSession
      {
         get
         {
            // Returns null instead of throwing when not connected, unlike members that call
            // TryVerifyIsConnected.
            if (IsConnected)
            {
               return _connection.CurrentSession;
            }
            return null;
         }
      }

      public VimExtension GetExtension(string extensionKey)
      {
         // Throws a not-connected exception before any server call.
         TryVerifyIsConnected();

         VimExtension vimExtension = null;
         // Below API 2.5 no lookup is made and null is returned. Null is also returned when the
         // key is not found or the extension lists no servers.
         if (_client.ConnectivityService.IsApiVersionSupported(2, 5))
         {
            ExtensionManager vimExtensionManager = new ExtensionManager(_vimClient, _vimClient.ServiceContent.ExtensionManager);
            EvteTo.Vim.Extension extension;
            try
            {
               extension = vimExtensionManager.FindExtension(extensionKey);
            }
            catch (Exception exception)
            {
               // Server-side failures from FindExtension are converted by the client's
               // ErrorService into its own exception type.
               throw _client.ErrorService.ConvertRawServerException("Client20_ConnectivityServiceImpl_GetExtension_VIError", exception);
            }

            // convert vim client interop object to complex object in vim automation interop
            if (extension != null && extension.Server != null && extension.Server.Length > 0)
            {
               // Builds one info object per server entry, in the same order, copying description
               // label and summary, admin email, company, type and url.
               VimExtensionServerInfo[] serverInfo = new VimExtensionServerInfo[extension.Server.Length];
               for (int index = 0; index < extension.Server.Length; index++)
               {
                  DescriptionInterop descriptionInterop = new DescriptionImpl(extension.Server[index].Description.Label, extension.Server[index].Description.Summary);
                  serverInfo[index] = new VimExtensionServerInfoImpl(extension.Server[index].AdminEmail, extension.Server[index].Company, descriptionInterop, extension.Server[index].Type, extension.Server[index].Url);
               }
               vimExtension = new VimExtensionImpl(extension.Version, serverInfo);
            }
         }

         return vimExtension;
      }

      public string ServerAddress
      {
         get { return _serverAddress; }
      }

      public string ApiVersion
      {
         // This is the raw version string that IsApiVersion parses and that the memo key in
         // IsApiVersionSupported embeds.
         get { return _vimClient.ServiceContent.About.ApiVersion; }
      }

      public string BuildVersion
      {
         get { return _vimClient.ServiceContent.About.Build; }
      }

      public string ProductLine
      {
         get { return _vimClient.ServiceContent.About.ProductLineId; }
      }

      public string InstanceUuid
      {
         get
         {
            // to allow API users to get a valid key value for Hashtables, 
            // we will always return the InstanceUuid in lower case
            string instanceUuid = "";
            // Each link in the chain is tested so that a missing client or missing session content
            // yields an empty string instead of an exception.
            if (_vimClient != null
               && _vimClient.ServiceContent != null
               && _vimClient.ServiceContent.About != null
               && _vimClient.ServiceContent.About.InstanceUuid != null)
            {
               instanceUuid = _vimClient.ServiceContent.About.InstanceUuid.ToLower();
            }

            return instanceUuid;
         }
      }

      internal InteropApiVersion ApiVersionSupported
      {
         get
         {
            // None serves as the not-computed marker. There is no lock, so concurrent first reads
            // may each compute the same flags.
            if (_apiVersionSupported == InteropApiVersion.None)
            {
               // Api1_0 is always set, and each later check ORs in one more flag. The checks are
               // at-least checks, so a 4.1 server ends with Api1_0, Api2_5, Api4_0 and Api4_1 all
               // set.
               _apiVersionSupported = InteropApiVersion.Api1_0;
               
               if (_client.ConnectivityService.IsApiVersionSupported(2, 5))
               {
                  _apiVersionSupported |= InteropApiVersion.Api2_5;
               }

               if (_client.ConnectivityService.IsApiVersionSupported(4, 0))
               {
                  _apiVersionSupported |= InteropApiVersion.Api4_0;
               }

               if (_client.ConnectivityService.IsApiVersionSupported(4, 1))
               {
                  _apiVersionSupported |= InteropApiVersion.Api4_1;
               }

               if (_client.ConnectivityService.IsApiVersionSupported(5, 0))
               {
                  _apiVersionSupported |= InteropApiVersion.Api5_0;
               }
            }

            return _apiVersionSupported;
         }
      }

      public void Connect(VimClientConfig config, AuthenticationType authenticationType)
      {
         // Double-checked: the fast path avoids the lock when connected, and the second check
         // inside the lock stops two threads from both connecting. An existing connection is kept
         // even if the new config names another server, which is why LoginBySspi and LoadSession
         // disconnect first.
         if(IsConnected)
         {
            return;
         }

         lock (_lockObject)
         {
            if(IsConnected)
            {
               return;
            }

            // The config must be applied before Reconnect, because Reconnect reads the URL,
            // credentials and session id from _client.Config. If _client.Config is still null
            // after SetConfig, connecting stops here.
            _client.SetConfig(config);

            if (_client.Config == null)
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_ConnectivityServiceImpl_Connect_InvalidConfiguration",
                  ErrorCategory.NotConnected,
                  null, null, typeof(ViError),
                  ResourceHelper.ResourceService, _client.ConnectionId);
            }

            // Reconnect takes _lockObject again. Monitor locks are reentrant on the same thread,
            // so this nested lock does not deadlock.
            Reconnect(authenticationType);

            // set timeout from config
            _vimClient.VimService.Timeout = config.Timeout;

            // store successful connection details in the client instance
            _client.SetConfig(config);
            // Taken from the caller's config object. For SSPI and session loads, Reconnect writes
            // the resolved user name into _client.Config.Username.
            _loggedInUser = config.Username;
         } // lock (_lockObject)
      }

      public void Disconnect()
      {
         lock(_lockObject)
         {
            // _connection is nulled only after Disconnect succeeds. If Disconnect throws, the
            // wrapped NotConnected error carries the connection id, URL and user, and the
            // connection object stays in place.
            if (IsConnected)
            {
               try
               {
                  _connection.Disconnect();
                  _connection = null;
                  // The client object is locked while RefCount is reset, and RefCount is set to 0
                  // whatever its current value.
                  lock (_client)
                  {
                     ((VIAutomation)_client).RefCount = 0;
                  }
               }
               catch (Exception e)
               {
                  throw ExceptionHelper.CreateClientSideException(
                     "Client20_ConnectivityServiceImpl_Disconnect_DisconnectFailed",
                     ErrorCategory.NotConnected, null,
                     e, typeof(ViError), ResourceHelper.ResourceService,
                     _client.ConnectionId, _client.Config.ServiceUrl,
                     _client.Config.Username);
               }
            }
            else if (_connection != null)
            {
               _connection = null;
            }
         } // lock(_lockObject)
      }

      public bool IsConnected
      {
         get
         {
            // Reading under the lock keeps the check from interleaving with Connect or Disconnect
            // while they replace _connection.
            lock (_lockObject)
            {
               if (_connection == null)
               {
                  return false;
               }
               else
               {
                  return (_connection.State == VimClientConnection.ConnectionState.Connected);
               }
            }
         }
      }

      public void Login(string protocol, string server, int port, string username, string password)
      {
         // Supplies a default ServerCertificateValidationManager as the certificate callback.
         Login(protocol, server, port, username, password, new ServerCertificateValidationManager());
      }

      public void Login(string protocol, string server, int port, string username, string password, V1Certificate.IViServerCertificateValidationManager certificateValidationCallback)
      {
         // The service URL is the protocol, "://", the server, ":", the port and "/sdk" joined as
         // given.
         VimClientConfig config = new VimClientConfig(protocol + "://" + server + ":" + port + "/sdk", server, port, username, password, certificateValidationCallback);
         Connect(config, AuthenticationType.Password);
         // Recorded only after Connect returns, so a failed login leaves the previous address in
         // place.
         _serverAddress = server;
      }

      public void LoginBySspi(string protocol, string server, int port)
      {
         LoginBySspi(protocol, server, port, new ServerCertificateValidationManager());
      }

      public void LoginBySspi(string protocol, string server, int port, V1Certificate.IViServerCertificateValidationManager certificateValidationCallback)
      {
         // Username and password are empty strings; Reconnect stores the name the SSPI handshake
         // resolves.
         VimClientConfig config = new VimClientConfig(protocol + "://" + server + ":" + port + "/sdk", server, port, "", "", certificateValidationCallback);
         if (IsConnected)
         {
            // Disconnecting first stops Connect's early return from keeping the old session.
            Disconnect();
         }
         Connect(config, AuthenticationType.SSPI);
         _serverAddress = server;
      }

      public string LoggedInUser
      {
         [DebuggerStepThrough]
         get
         {
            return _loggedInUser;
         }
      }

      /// <summary>
      /// Returns pairs of instance name and lowercased instance UUID for every "vimapi" endpoint
      /// other than the connected server. The result is null, not an empty array, when none are
      /// found. Any failure, including fetching the internal content, is converted by ErrorService.
      /// </summary>
      public string[][] GetLinkedServers()
      {
         try
         {
            InternalVimApi_50.InternalvimService internalVimService50;
            InternalVimApi_50.InternalServiceInstanceContent internalServiceContent;
            GetInternalVimService50(out internalVimService50, out internalServiceContent);

            List<string[]> servers = new List<string[]>();

            // Without an InstanceUuid there is nothing to exclude self by, so no endpoint query is
            // made and null is returned.
            if (ViNetClient.ServiceContent.About.InstanceUuid != null)
            {
               string instanceUuid = ViNetClient.ServiceContent.About.InstanceUuid.ToLower();
               // skip self
               InternalVimApi_50.ServiceEndpoint[] serviceEndpointList = internalVimService50.QueryServiceEndpointList(internalServiceContent.serviceDirectory);
               if (serviceEndpointList != null)
               {
                  foreach (InternalVimApi_50.ServiceEndpoint serviceEndpoint in serviceEndpointList)
                  {
                     // Both sides are lowercased, so protocol and UUID comparisons ignore case.
                     // The UUID test removes the server's own entry.
                     if (serviceEndpoint.protocol.ToLower() == "vimapi"
                           && serviceEndpoint.instanceUuid.ToLower() != instanceUuid)
                     {
                        string[] linkedServersInfo = new string[] { serviceEndpoint.instanceName, serviceEndpoint.instanceUuid.ToLower() };
                        servers.Add(linkedServersInfo);
                     }
                  }
               }
            }

            return servers.Count > 0 ? servers.ToArray() : null;
         }
         catch (Exception exception)
         {
            throw _client.ErrorService.ConvertRawServerException(
               "Client20_ConnectivityServiceImpl_GetLinkedServers_ViError",
               exception);
         }
      }

      public void LoadSession(string protocol, string server, int port, string soapSessionId, V1Certificate.IViServerCertificateValidationManager certificateValidationCallback)
      {
         // This constructor overload takes the SOAP session id in place of a username and
         // password.
         VimClientConfig config = new VimClientConfig(protocol + "://" + server + ":" + port + "/sdk", server, port, soapSessionId, certificateValidationCallback);
         if (IsConnected)
         {
            // Disconnecting first stops Connect's early return from keeping the previous session.
            Disconnect();
         }
         Connect(config, AuthenticationType.SoapSessionId);
         _serverAddress = server;
      }

      public void LoadSession(string protocol, string server, int port, string soapSessionId)
      {
         LoadSession(protocol, server, port, soapSessionId, new ServerCertificateValidationManager());
      }

      public ApiInfo GetImplementedApi()
      {
         // Currently we only support talking to 1 version - the existing API
         return new ApiInfo { ApiNamespace = "vim2", ApiVersion = 2.0f };
      }

      public ApiInfo GetApiInfo()
      {
         // Requires a connection. The version is parsed by CommonUtil.ParseViApiVersion, and the
         // API type is mapped to the ApiType enum by name.
         TryVerifyIsConnected();

         return new ApiInfo
         {
            ApiVersion = CommonUtil.ParseViApiVersion(_vimClient.ServiceContent.About.ApiVersion),
            ApiType = CommonUtil.ConvertEnumNameBased<ApiType>(_vimClient.ServiceContent.About.ApiType)
         };
      }

      public void TryVerifyIsConnected()
      {
         if (!IsConnected)
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryVerifyIsConnected_NotConnected",
               ErrorCategory.NotConnected, null, null,
               typeof(ViServerConnectionException), ResourceHelper.ResourceService,
               _client.ConnectionId, _client.ConnectivityService.ServerAddress);
         }
      }

      public bool IsApiVersion(int majorVersion)
      {
         // An exact-match check with minor and revision treated as 0. On a "5.0" server
         // IsApiVersion(5) is true, because 5000000 equals 5*1000000. On "5.0u1" it is false,
         // because 5000001 differs.
         return IsApiVersion(majorVersion, null, null);
      }

      public bool IsApiVersion(int majorVersion, int minorVersion)
      {
         return IsApiVersion(majorVersion, minorVersion, null);
      }

      public bool IsApiVersion(int majorVersion, int? minorVersion, int? revision)
      {
         bool exactVersion = true;
         // Exact checks use only the session's API version, not the vimServiceVersions.xml list,
         // and their results are not memoized.
         bool isApiVersionSupported = IsApiVersionSupportedCore(majorVersion, minorVersion, revision, 
            _vimClient.ServiceContent.About.ApiVersion, exactVersion);

         return isApiVersionSupported;
      }

      public void TryValidateApiVersion(int majorVersion, int minorVersion)
      {
         // The check is exact, so a server newer than major.minor also makes this throw.
         if (!_client.ConnectivityService.IsApiVersion(majorVersion, minorVersion))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateApiVersion_OldVersion",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               _client.ConnectionId,
               majorVersion, minorVersion);
         }
      }

      public void TryValidateApiVersion(int majorVersion, int minorVersion, string parameterName)
      {
         // Same exact check as above; the parameter name is added to the message arguments.
         if (!_client.ConnectivityService.IsApiVersion(majorVersion, minorVersion))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateApiVersion_OldVersion_Parameterized",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               _client.ConnectionId,
               majorVersion, minorVersion,
               parameterName);
         }
      }

      /// <summary>
      /// True when the server supports one of the API releases flagged in apiVersion.
      /// </summary>
      public bool IsApiVersionSupported(InteropApiVersion apiVersion)
      {
         // True if any requested flag is set. For example, asking for Api4_0 on a 4.1 server is
         // true, because ApiVersionSupported includes every lower flag.
         return (ApiVersionSupported & apiVersion) != 0;
      }

      /// <summary>
      /// True when the host's own API version is at least majorVersion.minorVersion.
      /// </summary>
      public bool IsApiVersionSupportedForHost(Interop.V1.Inventory.VMHostInterop host, int majorVersion, int minorVersion)
      {
         // Compares against the host's own ApiVersion string rather than the session's. This is an
         // at-least check and is not memoized; a null or unparsable host version returns false.
         return IsApiVersionSupported(majorVersion, minorVersion, null, host.ApiVersion);
      }

      public bool IsApiVersionSupported(int majorVersion)
      {
         // Minor and revision default to 0, so IsApiVersionSupported(4) is true for any server at
         // 4.0 or later.
         return IsApiVersionSupported(majorVersion, null, null);
      }

      public bool IsApiVersionSupported(int majorVersion, int minorVersion)
      {
         return IsApiVersionSupported(majorVersion, minorVersion, null);
      }

      public bool IsApiVersionSupported(int majorVersion, int? minorVersion, int? revision)
      {
         bool isApiVersionSupported;

         // The key includes the session's API version string. A null minor or revision formats as
         // empty text, so (4, 1, null) against "5.0" gives the key "4.1. = 5.0".
         string wcKey = String.Format("{0}.{1}.{2} = {3}", majorVersion, minorVersion, revision, _vimClient == null ? null : _vimClient.ServiceContent.About.ApiVersion);
         // Tasks of one cmdlet ask from several threads at once.
         lock (_wildcardToApiVersionSupportedMap)
         if (_wildcardToApiVersionSupportedMap.ContainsKey(wcKey))
         {
            isApiVersionSupported = _wildcardToApiVersionSupportedMap[wcKey];
         }
         else
         {
            // The lock covers the whole if/else, so the lookup, the computation and the Add happen
            // as one step; otherwise two threads could both miss and the second Add would throw on
            // a duplicate key. The first computation may download the versions file while the lock
            // is held.
            isApiVersionSupported = IsApiVersionSupportedCore(majorVersion, minorVersion, revision, false);
            _wildcardToApiVersionSupportedMap.Add(wcKey, isApiVersionSupported);
         }

         return isApiVersionSupported;
      }

      internal static bool IsApiVersionSupported(int majorVersion, Int32? minorVersion = null, Int32? revision = null, string apiVersion = null)
      {
         // Static form that compares against a given version string. A null string makes
         // Regex.Match throw inside the core method, and that is caught as false.
         return IsApiVersionSupportedCore(majorVersion, minorVersion, revision, apiVersion, false);
      }

      internal static void TryValidateApiVersionSupported(int majorVersion, int? minorVersion, int? revision, string apiVersion)
      {
         // Static, so the exception is built with a null connection id.
         if (!IsApiVersionSupportedCore(majorVersion, minorVersion, revision, apiVersion, false))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateApiVersionSupported_OldVersion",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               null,
               majorVersion, minorVersion);
         }
      }

      /// <summary>
      /// Returns true if any listed version is at least (or, when exactVersion is set, exactly) the
      /// requested one. For example, with a list of 5.0, 4.1 and 4.0, a request for 4.1 succeeds on
      /// 5.0. An empty list falls back to the session's own API version.
      /// </summary>
      private bool IsApiVersionSupportedCore(int majorVersion, int? minorVersion, int? revision, bool exactVersion)
      {
         bool isApiVersionSupported = false;
         List<string> supportedVersions = SupportedApiVersions;
         if (CommonUtil.IsEmpty(supportedVersions))
         {
            // it seems we failed to fetch the full supported versions info, use ViConnection.ApiVersion in current session:
            isApiVersionSupported = IsApiVersionSupportedCore(majorVersion, minorVersion, revision, _vimClient.ServiceContent.About.ApiVersion, exactVersion);
         }
         else
         {
            foreach (string apiVersion in SupportedApiVersions)
            {
               bool isSupported = IsApiVersionSupportedCore(majorVersion, minorVersion, revision, apiVersion, exactVersion);
               if (isSupported)
               {
                  isApiVersionSupported = true;
                  break;
               }
            }
         }

         return isApiVersionSupported;
      }

      /// <summary>
      /// The versions supported by the server. 
      ///   e.g - 2.0, 2.5, 2.5u1, 2.5u2, 4.0, etc
      /// This information is retreived from http://&lt;servername&gt;/sdk/vimServiceVersions.xml
      /// </summary>
      protected List<string> SupportedApiVersions
      {
         get
         {
            // The null test is not locked. The only caller path, through IsApiVersionSupported,
            // already holds the memo lock.
            if (_supportedApiVersions == null)
            {
               InitializeSupportedApiVersions();
            }
            return _supportedApiVersions;
         }
      }

      /// <summary>
      /// Downloads the versions file from the service URL and collects every version string. Any
      /// failure, whether network, XML or config, leaves an empty list, which
      /// IsApiVersionSupportedCore treats as a signal to use the session's version.
      /// </summary>
      private void InitializeSupportedApiVersions()
      {
         try
         {
            string urlString = _client.Config.ServiceUrl + "/vimServiceVersions.xml";
            // Created with default settings and without the VimService's cookie container or
            // timeout.
            WebClient downloader = new WebClient();

            string resxml = downloader.DownloadString(urlString);

            XmlDocument xmldoc = new XmlDocument();
            // A null resolver stops the parser from fetching any external DTD or entity the
            // downloaded text refers to.
            xmldoc.XmlResolver = null;
            xmldoc.InnerXml = resxml;

            _supportedApiVersions = new List<String>();

            // Current versions are added before prior versions, each group in document order.
            // Duplicates are kept.
            foreach (XmlNode node in xmldoc.SelectNodes("/namespaces/namespace/version"))
            {
               _supportedApiVersions.Add(node.InnerText);
            }

            foreach (XmlNode node in xmldoc.SelectNodes("/namespaces/namespace/priorVersions/version"))
            {
               _supportedApiVersions.Add(node.InnerText);
            }
         }
         catch
         {
            // Mute the exception thrown from the function.
            _supportedApiVersions = new List<String>();
         }
      }

      private static bool IsApiVersionSupportedCore(int majorVersion, int? minorVersion, int? revision, string apiVersion, bool exactVersion)
      {
         try
         {
            // Requested version encoded as major*1000000 + minor*1000 + revision, with a missing
            // part read as 0. For example, (4, 1, null) gives 4001000.
            uint paramApiVersion = ((uint)majorVersion * 1000000) + ((uint)(minorVersion.HasValue ? minorVersion.Value : 0) * 1000) + ((uint)(revision.HasValue ? revision.Value : 0));

            // Accepts major.minor, optionally followed by u<update> or .<revision>, and optionally
            // by a trailing "server".
            string myPattern = @"^(?<majorVersion>\d*)\.(?<minorVersion>\d*)([uU](?<update>\d*)|\.(?<revision>\d*))?(server)?$";
            var match = Regex.Match(apiVersion, myPattern);

            // Perform the conversion
            uint serverApiFullVersion =
                 uint.Parse(match.Groups["majorVersion"].Captures[0].Value) * 1000000 +
                 uint.Parse(match.Groups["minorVersion"].Captures[0].Value) * 1000 +
                 (match.Groups["update"].Captures.Count > 0
                    ? uint.Parse(match.Groups["update"].Captures[0].Value)
                    : 0) +
                 (match.Groups["revision"].Captures.Count > 0
                    ? uint.Parse(match.Groups["revision"].Captures[0].Value)
                    : 0);

            // Exact mode requires equal encodings; otherwise the server must be at or above the
            // requested version.
            return exactVersion ? (serverApiFullVersion == paramApiVersion) : (serverApiFullVersion >= paramApiVersion);
         }
         catch
         {
            // A failed match, empty digits or an overflowing number all land here, so an
            // unreadable version string counts as unsupported.
            return false;
         }
      }

      public void TryValidateApiVersionSupported(int majorVersion, int minorVersion)
      {
         // An at-least check that goes through the memoized interface path.
         if (!_client.ConnectivityService.IsApiVersionSupported(majorVersion, minorVersion))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateApiVersionSupported_OldVersion",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               _client.ConnectionId,
               majorVersion, minorVersion);
         }
      }

      public void TryValidateApiVersionSupported(int majorVersion, int minorVersion, string parameterName)
      {
         if (!_client.ConnectivityService.IsApiVersionSupported(majorVersion, minorVersion))
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateApiVersionSupported_OldVersion_Parameterized",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               _client.ConnectionId,
               majorVersion, minorVersion,
               parameterName);
         }
      }

      public void TryValidateEsxConnection()
      {
         // IsEsxSession calls GetApiInfo, so without a connection the not-connected error is
         // thrown before this check.
         if (!IsEsxSession())
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateEsxConnection_ConnectedToVC",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               _client != null ? _client.ConnectionId : "");
         }
      }

      public void TryValidateVCConnection()
      {
         // Rejects host-agent sessions. TryValidateVCenterConnection performs the same test with a
         // different message key.
         if (IsEsxSession())
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateVCConnection_ConnectedToESX",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               _client != null ? _client.ConnectionId : "");
         }
      }

      public void TryValidateVCenterConnection()
      {
         if (IsEsxSession())
         {
            throw ExceptionHelper.CreateClientSideException(
               "Client20_ConnectivityServiceImpl_TryValidateEsxConnection_NotConnectedToVC",
               ErrorCategory.InvalidOperation, null, null,
               typeof(VimException), ResourceHelper.ResourceService,
               _client != null ? _client.ConnectionId : "");
         }
      }

      internal bool IsEsxSession()
      {
         // Compares the session's ApiType with HostAgent; this throws when not connected.
         return _client.ConnectivityService.GetApiInfo().ApiType == ApiType.HostAgent;
      }

      internal bool IsEmbeddedEsx()
      {
         // An exact, case-sensitive comparison with ESXI_PRODUCT_ID.
         return _vimClient.ServiceContent.About.ProductLineId == ESXI_PRODUCT_ID;
      }

      internal string GetSessionCookie()
      {
         // Gets the cookies stored for the service URL. Only the first is returned, in Name=Value
         // form, and indexing an empty collection throws.
         var cookieCollection =
            _vimClient.VimService.CookieContainer.GetCookies(new Uri(_client.Config.ServiceUrl));
         return cookieCollection[0].ToString();
      }

      internal string GetSessionTicket()
      {
         string cloneTicket = null;

         // Below API 4 no ticket is requested and null is returned.
         if (this.IsApiVersionSupported(4))
         {
            try
            {
               EvteTo.Vim.VimClient vimclient
                  = ViNetClient;
               SessionManager sessionmanager
                  = new SessionManager(vimclient, vimclient.ServiceContent.SessionManager);
               // The clone ticket comes from the session manager of the current session; server
               // errors are converted by ErrorService.
               cloneTicket = sessionmanager.AcquireCloneTicket();
            }
            catch (Exception exception)
            {
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_ConnectivityServiceImpl_GetSessionTicket_ViError",
                  exception);
            }
         }
         return cloneTicket;
      }

      #region Private functions

      private string FormatConnectionErrorMessage(string reason)
      {
         // Formats the resource message with the service URL and user name. A non-null reason is
         // appended after ". ".
         string message = string.Format(
            ResourceHelper.ResourceService.GetString("Client20_ConnectivityServiceImpl_FormatConnectionErrorMessage_ConnectFailed"),
            _client.Config.ServiceUrl, _client.Config.Username);
         if (reason != null)
         {
            message += ". " + reason;
         }
         return message;
      }

      /// <summary>
      /// Attempt to reconnect to the last known vim connection state.
      /// </summary>
      private void Reconnect(AuthenticationType authenticationType)
      {
         lock (_lockObject)
         {
            // Needs a service URL and either a username or a session id. Empty strings pass, which
            // lets the SSPI config with an empty username through.
            if (_client.Config.ServiceUrl == null || (_client.Config.Username == null && _client.Config.SoapSessionId == null))
            {
               throw ExceptionHelper.CreateClientSideException(
                  "Client20_ConnectivityServiceImpl_Reconnect_BadConfiguration",
                  ErrorCategory.NotConnected, null, null,
                  typeof(ViError), ResourceHelper.ResourceService,
                  _client.ConnectionId);
            }

            try
            {
               // A new connection object replaces any previous one without disconnecting it, and
               // is stored before authentication. If authentication throws, the unconnected object
               // remains, and IsConnected reports false.
               _connection = new VimClientConnection("ServiceInstance", _client);
               string userName, sessionId;
               if (authenticationType == AuthenticationType.SSPI)
               {
                  _connection.ConnectSspi(_client.Config.ServiceUrl,
                        _client.Config.CertificateValidationCallback, out userName, out sessionId);
                  // SSPI returns the authenticated user name, which is written back into the
                  // config.
                  _client.Config.Username = userName;
               }
               else if (authenticationType == AuthenticationType.SoapSessionId)
               {
                  _connection.LoadSession(_client.Config.ServiceUrl, _client.Config.SoapSessionId,
                     _client.Config.CertificateValidationCallback);
                  // For a loaded session, the user name comes from the session the server reports.
                  _client.Config.Username = _connection.CurrentSession.UserName;
               }
               else 
               {
                  _connection.Connect(_client.Config.ServiceUrl, _client.Config.Username,
                      _client.Config.Password, _client.Config.CertificateValidationCallback);
               }
               // Recorded only once authentication has succeeded.
               _client.Config.AuthenticationType = authenticationType;
            }
            catch (WebException ex)
            {
               string identifier;
               // check the type of exception
               if (ex.InnerException is SocketException)
               {
                  identifier = "Client20_ConnectivityServiceImpl_Reconnect_BadNetworkConnection";
               }
               else
               {
                  switch (ex.Status)
                  {
                     case WebExceptionStatus.NameResolutionFailure:
                        identifier = "Client20_ConnectivityServiceImpl_Reconnect_NameResolutionFailure";
                        break;
                     case WebExceptionStatus.ProtocolError:
                        // Only this exact message text selects the service-unavailable identifier;
                        // any other protocol error uses the generic protocol-error identifier.
                        if (ex.Message == "The request failed with HTTP status 503: Service Unavailable.")
                        {
                           identifier = "Client20_ConnectivityServiceImpl_Reconnect_ServiceUnavailable";
                        }
                        else
                        {
                           identifier = "Client20_ConnectivityServiceImpl_Reconnect_ProtocolError";
                        }
                        break;
                     case WebExceptionStatus.TrustFailure:
                        identifier = "Client20_ConnectivityServiceImpl_Reconnect_CertificateError";
                        break;
                     default:
                        // Unmapped statuses skip the ConnectionFailed wrapping and are converted
                        // by ErrorService instead.
                        throw _client.ErrorService.ConvertRawServerException(
                           "Client20_ConnectivityServiceImpl_Reconnect_WebException", ex);
                  }
               }

               // Each mapped identifier becomes a ViServerConnectionException in the
               // ConnectionFailed category, with the WebException kept as the inner cause.
               throw ExceptionHelper.CreateClientSideException(
                  identifier,
                  ErrorCategory.ConnectionFailed, null,
                  ex, typeof(ViServerConnectionException),
                  ResourceHelper.ResourceService, _client.ConnectionId);
            }
            catch (SoapException soapEx)
            {
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_ConnectivityServiceImpl_Reconnect_SoapException", soapEx);
            }
            catch (ViServerConnectionException)
            {
               // Rethrown unchanged. This catch must come before catch (Exception) so that
               // already-specific connection errors are not wrapped again.
               throw;
            }
            catch (Exception ex)
            {
               // Any other failure is converted by ErrorService under the generic reconnect
               // identifier.
               throw _client.ErrorService.ConvertRawServerException(
                  "Client20_ConnectivityServiceImpl_Reconnect_Exception", ex);
            }
         } // lock (_lockObject)
      }
      #endregion
   }
}

/*
 * Manages one connection from a CIClient to a cloud server's REST API. Either connect overload
 * builds the /api/ service URI, installs the certificate callback, opens a session through
 * CloudClient, records the connection details and a connection id, then calls
 * OnConnectCloudServer. That method reads links from the session to classify the user and reads
 * the server version from the admin view. On success a timer refreshes the session every two
 * minutes and disconnects if a refresh throws. _isConnected blocks a second connect and becomes
 * true only after every setup step has succeeded.
 */
using System;
using System.Net;
using System.Timers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Spring.Http;
using Spring.Rest.Client;
using Spring.Http.Client.Interceptor;

using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Exceptions;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;

using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;

using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Sdk.Util10;
using Org = EvteTo.VimAutomation.Cloud.Views.Org;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Service
{
   public class ConnectivityServiceImpl : ConnectivityService
   {
      private CIClient _client;

      private String _loggedInUser;
      /// <summary>
      /// Cleared by Disconnect, which the keep-alive timer can call from its own thread.
      /// </summary>
      private bool _isConnected = false;

      private String _serverName;
      private String _serviceUri;
      private string _sessionKey;
      private string _organization;
      private int _port;

      private string _version;
      private Timer _sessionTimer;

      private CloudClient _viewClient;
      /// <summary>
      /// Starts as a CloudServer built from the REST base address and is replaced by the admin
      /// VCloud view when that can be read.
      /// </summary>
      private CloudServer _viewCloudServer;
      private Session _session;

      private CIUserType _ciUserType;
      /// <summary>
      /// These links are looked up in the session's link list and stay null when the session lacks
      /// them.
      /// </summary>
      private Link _vellatroExtensionLink;
      private Link _adminLink;
      private Link _orgListLink;
      private Link _queryLink;
      private Link _entityResolverLink;

      /// <summary>
      /// Null for the System organization, when the organization is not in the org list, or when
      /// the lookup throws after a credential connect.
      /// </summary>
      private string _connectedOrganizationId = null;

      public Session Session
      {
         get { return _session; }
      }

      public CIUserType CIUserType
      {
         get { return _ciUserType; }
      }
      
      public Link ExtensionApiLink
      {
         get { return _vellatroExtensionLink; }
      }

      public Link AdminApiLink
      {
        get { return _adminLink; }
      }
      
      public Link OrgListLink
      {
         get { return _orgListLink; }
      }

      public Link QueryLink
      {
         get { return _queryLink; }
      }

      public Link EntityResolverLink
      {
         get { return _entityResolverLink; }
      }

      public CloudClient ViewClient
      {
         get { return _viewClient; }
      }

      public CloudServer ViewCloudServer
      {
         get { return _viewCloudServer; }
      }

      public string ConnectedOrgId
      {
         get { return _connectedOrganizationId; }
      }

      /// <summary>
      /// The name match ignores case, so "system" returns null without any request. Otherwise it
      /// fetches the org list, takes the first org whose name matches ignoring case, and fetches
      /// that org for its Id.
      /// </summary>
      private string GetConnectedOrganizationId()
      {
         if (_organization.Equals(CIApiConstants.SystemOrganizationName, StringComparison.OrdinalIgnoreCase))
         {
            return null;
         }

         var orgList = _viewClient.GetView<OrgList>(_orgListLink.Href);
         var org = Array.Find(orgList.Org, element => element.Name.Equals(_organization, StringComparison.OrdinalIgnoreCase));
         // Array.Find returns null when no org name matches.
         if (org == null)
         {
            return null;
         }
         var orgEntity = _viewClient.GetView<Org>(org.Href);
         return orgEntity.Id;
      }

      public ConnectivityServiceImpl(CIClient client)
      {
         _client = client;
         // Not started here; a connect method starts it only after a successful connect.
         _sessionTimer = new Timer(CIApiConstants.SessionKeepAliveIntervalMiliSeconds);
         _sessionTimer.Elapsed += new ElapsedEventHandler(SessionTimer_Elapsed);

         _viewClient = new CloudClient();
      }

      /// <summary >
      /// Connect to the CI Server with the given credentials. 
      /// </summary>
      ///
      public void ConnectCloudServer(string serverName, string protocol, int port, string organization, string username, string password, System.Net.Security.RemoteCertificateValidationCallback certificateValidationCallback)
      {
         // A connected instance must be disconnected before it can connect again.
         if (_isConnected)
         {
            throw new InvalidState(
               "Cloud_ConnectivityServiceImpl_ConnectCloudServer_AlreadyConnected",
               ErrorCategory.InvalidOperation,
               "Already connected.",
               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null, null, null, _client.ConnectionId, null, null, null, null);
         }
         _loggedInUser = null;
         _isConnected = false;

         try
         {
            _serviceUri = String.Format("{0}://{1}:{2}/api/", protocol, serverName, port);

            // This is a static ServicePointManager setting, so it applies to every request the
            // process makes, not only this connection.
            ServicePointManager.ServerCertificateValidationCallback = certificateValidationCallback;
            _session = _viewClient.Connect(_serviceUri, organization, username, password);

            // Added after Connect, so the login request itself is not logged by this interceptor.
            _viewClient.RestClient.RequestInterceptors.Add(new RequestInterceptor());

            _sessionKey = _viewClient.SessionKey;
            _serverName = serverName;
            _loggedInUser = username;
            _organization = organization;
            _port = port;

            // Set the client connection identifier.
            ((CIClientImpl)_client).SetConnectionId(CIServiceFactory.CICoreService.ClientManager.GetClientConnectionId(serverName, port, organization, username));

            // Runs before _isConnected is set; if it throws, the catch leaves the instance
            // disconnected and the timer unstarted.
            OnConnectCloudServer();

            _isConnected = true;

            _sessionTimer.Start();
         }
         catch (Exception exc)
         {
            _isConnected = false;
            // Wraps any failure in a connect error tagged with this client's connection id.
            throw ExceptionUtil.ConvertException(exc, "Cloud_ConnectivityServiceImpl_ConnectCloudServer_ConnectError", _client.ConnectionId);
         }

         // Runs after the connection is established, so a failure here does not undo the connect.
         try
         {
            _connectedOrganizationId = GetConnectedOrganizationId();
         }
         catch (Exception exc)
         {
            try
            {
               // ProcessCloudError receives the failure and anything it throws is discarded,
               // leaving _connectedOrganizationId with its earlier value.
               ExceptionUtil.ProcessCloudError(exc, "Cloud_ConnectivityServiceImpl_UnknownOrg", _client.ConnectionId);
            }
            catch { }
         }
      }

      /// <summary>
      /// Connect to the CI Server with the given session ID.
      /// </summary>
      public void ConnectCloudServer(string serverName, string protocol, int port, string sessionId, System.Net.Security.RemoteCertificateValidationCallback certificateValidationCallback)
      {
         if (_isConnected)
         {
            throw new InvalidState(
               "Cloud_ConnectivityServiceImpl_ConnectCloudServer_AlreadyConnected",
               ErrorCategory.InvalidOperation,
               "Already connected.",
               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null, null, null, _client.ConnectionId, null, null, null, null);
         }
         _loggedInUser = null;
         _isConnected = false;

         try
         {
            _serviceUri = String.Format("{0}://{1}:{2}/api/", protocol, serverName, port);

            ServicePointManager.ServerCertificateValidationCallback = certificateValidationCallback;
            // User and organization are not supplied by the caller; they are read from the session
            // the server returns.
            _session = _viewClient.Connect(_serviceUri, sessionId);

            _serverName = serverName;
            _loggedInUser = _session.User;
            _organization = _session.Org;
            _port = port;
            _sessionKey = _viewClient.SessionKey;

            // Set the client connection identifier.
            ((CIClientImpl)_client).SetConnectionId(CIServiceFactory.CICoreService.ClientManager.GetClientConnectionId(serverName, port, _session.Org, _session.User));

            OnConnectCloudServer();

            _isConnected = true;
            _sessionTimer.Start();
         }
         catch (Exception exc)
         {
            _isConnected = false;
            // Process 403 Forbidden response and throw user friendly error
            if (IsErrorForbidden(exc))
            {
               throw new CIServerConnectionException(
                  "Cloud_ConnectivityServiceImpl_ConnectCloudServer_BySessionId_ConnectError", ErrorCategory.PermissionDenied,
                  String.Format(Resources.Strings.Cloud_ConnectivityServiceImpl_ConnectCloudServer_BySessionId_ConnectError, _serviceUri),
                  EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null, exc, null, _client.ConnectionId);
            }
            throw ExceptionUtil.ConvertException(exc, "Cloud_ConnectivityServiceImpl_ConnectCloudServer_BySessionId_ConnectError", _client.ConnectionId);
         }
      }

      /// <summary>
      /// Common code for both connect methods.
      /// </summary>
      private void OnConnectCloudServer()
      {
         // Each link is picked by its media type, except the entity resolver, which is picked by
         // its relation name.
         _vellatroExtensionLink = LinkUtil.GetLinkByType(_session.Link, "application/vnd.evteto.admin.vellatroExtension+xml");
         _adminLink = LinkUtil.GetLinkByType(_session.Link, "application/vnd.evteto.admin.vcloud+xml");
         _orgListLink = LinkUtil.GetLinkByType(_session.Link, "application/vnd.evteto.vcloud.orgList+xml");
         _queryLink = LinkUtil.GetLinkByType(_session.Link, "application/vnd.evteto.vcloud.query.queryList+xml");
         _entityResolverLink = LinkUtil.GetLinkByRelation(_session.Link, "entityResolver");

         // Fallback server view, used for GetAdmin when no admin link exists.
         _viewCloudServer = new CloudServer(ViewClient.RestClient.BaseAddress.AbsoluteUri, ViewClient);


         // Checked in order: an extension link makes the user a CloudProvider, an admin link alone
         // makes the user an Organization user, and no link makes the user Anonymous.
         if (_vellatroExtensionLink != null)
         {
            _ciUserType = CIUserType.CloudProvider;

            // Set the provider vDC references link.
            VELLATROExtension extension = ViewClient.GetView<VELLATROExtension>(_vellatroExtensionLink.Href);
            ((ProviderVdcServiceImpl)_client.ProviderVdcService).ProviderVdcLink = LinkUtil.GetLinkByType(extension.Link, "application/vnd.evteto.admin.vellatroProviderVdcReferences+xml");
         }
         else if (_adminLink != null)
         {
            _ciUserType = CIUserType.Organization;
         }
         else
         {
            _ciUserType = CIUserType.Anonymous;
         }

         VCloud admin = null;

         try
         {
            // Get the admin
            if (_adminLink != null)
            {
               admin = _viewClient.GetView<VCloud>(_adminLink.Href);
            }
            else
            {
               admin = _viewCloudServer.GetAdmin();
            }
            if (admin != null)
            {
               // The admin view replaces the fallback server view.
               _viewCloudServer = admin;
               if (!String.IsNullOrEmpty(admin.Description))
               {
                  // Get the version
                  String[] tokens = admin.Description.Split(' ');
                  if (tokens.Length > 0)
                  {
                     _version = tokens[0];
                  }
               }
            }
         }
         catch (CloudException)
         {
            // Provide a way to assume that the version is supported 
            //
            _version = null;
         }
      }

      /// <summary>
      /// Checks if Forbidden is error code of CloudException and if it is caused by AccessViolationException.
      /// </summary>
      /// <param name="exception">Exception from connect method.</param>
      /// <returns>True if reason of the exception Forbidden response, otherwise false.</returns>
      private static bool IsErrorForbidden(Exception exception)
      {
         // True only for a CloudException that ExceptionUtil judges an access violation.
         return exception is CloudException && ExceptionUtil.IsAccessViolationException((CloudException)exception);
      }

      /// <summary >
      /// Disconnects from a Cloud server.  
      /// </summary>
      public void Disconnect()
      {
         // Does nothing when not connected, so a repeated call from the timer is harmless.
         if (_isConnected)
         {
            // Stopping the timer first prevents another keep-alive from running during teardown.
            _sessionTimer.Stop();
            try
            {
               // Errors from the server-side logout are ignored so local state is still cleared.
               _viewClient.Disconnect();
            }
            catch
            {
            }
            // Server name, port, service URI and links are kept, so AssertIsConnected can still
            // name the last server.
            _loggedInUser = null;
            _sessionKey = null;
            _organization = null;
            _isConnected = false;
         }
      }

      /// <summary>
      /// Asserts that the client is connected.
      /// </summary>
      public void AssertIsConnected()
      {
         // Used as a guard before operations that need a live session.
         if (!_isConnected)
         {
            throw new CIServerConnectionException("Cloud_ConnectivityServiceImpl_AssertIsConnected_NotConnected",
               ErrorCategory.InvalidOperation,
               string.Format(Resources.Strings.Cloud_ConnectivityServiceImpl_AssertIsConnected_NotConnected, _serverName),
               EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity.Error, null, null, null, _client.ConnectionId);
         }
      }

      /// <summary>
      /// Asserts that the logged in user is with system administrative privileges.
      /// </summary>
      public void AssertUserIsSysAdmin(string operationName)
      {
         if (!IsSysAdmin())
         {
            CIInvalidSystemOperationException exception =
               new CIInvalidSystemOperationException(operationName, "Core_CloudImpl_SystemOperationUnavailable", null, null, _client.ConnectionId);
            throw exception;
         }
      }

      /// <summary>
      /// Determines if the logged in user is with system administrative privileges.
      /// </summary>
      public bool IsSysAdmin()
      {
         // Only the CloudProvider type, assigned when the session has the extension link, counts
         // as system administrator.
         return this.CIUserType == CIUserType.CloudProvider;
      }

      /// <summary>
      /// Runs on each timer tick; any exception while refreshing the session, such as an expired
      /// session, disconnects this instance.
      /// </summary>
      private void SessionTimer_Elapsed(object sender, ElapsedEventArgs e)
      {

         try
         {
            _session.UpdateViewData();
         }
         catch
         {
            Disconnect();
         }
      }

      public bool IsConnected
      {
         get { return _isConnected; }
      }

      public String LoggedInUser
      {
         get { return _loggedInUser; }
      }

      public String Org
      {
         get { return _organization; }
      }

      public int Port
      {
         get { return _port; }
      }

      public String Version
      {
         get { return _version; }
      }

      public String ServiceUri
      {
         get { return _serviceUri; }
      }

      public String ServerName
      {
         get { return _serverName; }
      }

      public String SessionKey
      {
         get { return _sessionKey; }
      }

      /// <summary>
      /// Logs each REST request only while an error report is being generated, and otherwise leaves
      /// requests untouched.
      /// </summary>
      private class RequestInterceptor : IClientHttpRequestBeforeInterceptor
      {
         public void BeforeExecute(IClientHttpRequestContext request)
         {
            if (DiagnosticManager.IsGeneratingErrorReport)
            {
               DiagnosticManager.WriteLogGeneral("REST call", DiagnosticManager.ToStringForLog(request));
            }
         }
      }
   }
}

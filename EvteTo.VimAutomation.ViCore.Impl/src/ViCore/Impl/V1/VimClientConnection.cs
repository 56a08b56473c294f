/*
 * Manages one low-level session with a vim server through a vim client, which three entry points
 * can open: Connect logs in with a user name and password, LoadSession adopts an existing SOAP
 * session cookie, and ConnectSspi negotiates with Kerberos and, for Windows servers, NTLM. Each
 * path first points the client at the URL and connects it. It then records a UserSessionImpl,
 * marks the state Connected, starts a keep-alive timer and raises AfterConnect. Every 60 seconds
 * the timer, or RefreshConnectionStatus on demand, pings the server. A NotAuthenticated fault runs
 * Disconnect, which raises BeforeDisconnect, logs out, drops the client and raises
 * AfterDisconnect.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Timers;
using EvteTo.Vim;
using EvteTo.VimAutomation.ViCore.Interop;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Impl.V1.Security;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using NotAuthenticated = EvteTo.Vim.NotAuthenticated;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Represents the client-server connection at the low level (vim-api level).
   /// </summary>
   public class VimClientConnection
   {
      /// <summary>
      /// The name of the SOAP session ID cookie
      /// </summary>
      private const string SESSION_COOKIE_NAME = "evteto_soap_session";

      /// <summary>
      /// Interval in milliseconds for sending (pinging the server) with the purpose of keeping
      /// the session alive
      /// </summary>
      private const int SESSION_KEEP_ALIVE_INTERVAL = 60000;

      /// <summary>
      /// Disconnected until a connect path has built a session record; Disconnect sets it back.
      /// </summary>
      protected VimClientConnection.ConnectionState _state;
      /// <summary>
      /// Set to null by Disconnect, which is what turns later Disconnect calls into no-ops.
      /// </summary>
      protected EvteTo.Vim.VimClient _vimClient;
      protected ManagedObjectReference _svcRef;
      private readonly VimClient _client;
      /// <summary>
      /// Filled by each connect path; besides the server's session data it holds the SOAP session
      /// id read back from the cookie.
      /// </summary>
      private EvteTo.VimAutomation.ViCore.Interop.V1.UserSession _currentSession;
      /// <summary>
      /// The constructor does not start it; each successful connect path starts it and Disconnect
      /// stops it. Its Elapsed handler runs on a thread-pool thread, so a disconnect it triggers
      /// raises events off the caller's thread.
      /// </summary>
      private Timer _sessionTimer;
      /// <summary>
      /// Bound at construction to the vim client of that moment and used only for the keep-alive
      /// ping.
      /// </summary>
      private ServiceInstance _serviceInstance;

      #region Events

      /// <summary>
      /// Raised at the end of every successful connect path, when State already reads Connected.
      /// </summary>
      public event ConnectionEventHandler AfterConnect;

      /// <summary>
      /// Raised after logout, once the client has been dropped and State reads Disconnected.
      /// </summary>
      public event ConnectionEventHandler AfterDisconnect;

      /// <summary>
      /// Raised while the session is still open and before the timer stops, so handlers can still
      /// call the server.
      /// </summary>
      public event ConnectionEventHandler BeforeDisconnect;

      #endregion

      /// <summary>
      /// Builds the ServiceInstance reference from the given value and takes the vim client from
      /// the connectivity service; nothing contacts the server until a connect path runs.
      /// </summary>
      public VimClientConnection(string svcRefVal, VimClient client)
      {
         _state = VimClientConnection.ConnectionState.Disconnected;
         _svcRef = new ManagedObjectReference();
         _svcRef.Type = "ServiceInstance";
         _svcRef.Value = svcRefVal;
         _client = client;
         _vimClient = _client.ConnectivityService.ViNetClient;
         _serviceInstance = new ServiceInstance(_vimClient, _svcRef);

         _sessionTimer = new Timer(SESSION_KEEP_ALIVE_INTERVAL);
         _sessionTimer.Elapsed += _sessionTimer_Elapsed;
      }

      /// <summary>
      /// Connect to a Server
      /// </summary>
      /// <param name="url">The url of the server.</param>
      /// <param name="username">The username.</param>
      /// <param name="password">The password.</param>
      /// <param name="certificateValidator">Certificate validator</param>
      /// <returns>Session key</returns>
      public string Connect(string url, string username, string password, IViServerCertificateValidationManager certificateValidator)
      {
         // The URL must be set before ConnectVimClient, which connects to it.
         _vimClient.ServiceUrl = url;
         ConnectVimClient(certificateValidator);

         // Login errors are not caught here, so State is left unchanged and AfterConnect is not
         // raised.
         EvteTo.Vim.UserSession sess = _vimClient.Login(username, password);

         // Times are converted to local time; GetSoapSessionId reads the cookie that the login
         // just received.
         _currentSession = new UserSessionImpl(sess.FullName, sess.Key, sess.LastActiveTime.ToLocalTime(), sess.Locale,
            sess.LoginTime.ToLocalTime(), sess.MessageLocale, sess.UserName, GetSoapSessionId());
         _state = VimClientConnection.ConnectionState.Connected;

         _sessionTimer.Start();

         if (AfterConnect != null)
         {
            AfterConnect(this, new ConnectionEventArgs());
         }

         // The return value is the server session key; the SOAP cookie id is reachable only
         // through CurrentSession.
         return sess.Key;
      }

      /// <summary>
      /// Loads an existing session
      /// </summary>
      /// <param name="url">The url of the server.</param>
      /// <param name="soapSessionId">The session Id</param>
      /// <param name="certificateValidator">Certificate validator</param>
      /// <returns>Session key</returns>
      public string LoadSession(string url, string soapSessionId, IViServerCertificateValidationManager certificateValidator)
      {
         _vimClient.ServiceUrl = url;
         ConnectVimClient(certificateValidator);

         // A new container discards cookies from earlier requests, so only the supplied session id
         // is sent.
         _vimClient.VimService.CookieContainer = new CookieContainer();

         // Must enclose the sessionId in quotes otherwise VC rejects it
         soapSessionId = string.Format("\"{0}\"", soapSessionId.Trim('\"'));
         // Trimming and then re-wrapping means abc and "abc" both go out as "abc" with one pair of
         // quotes; the cookie is scoped to the URL host and the path /.
         _vimClient.VimService.CookieContainer.Add(new Cookie(SESSION_COOKIE_NAME, soapSessionId, "/", new Uri(url).Host));

         // Get the session information for the session that is represented by the soapSessionId
         SessionManager sessMgr = new SessionManager(_vimClient, _vimClient.ServiceContent.SessionManager);
         try
         {
            // Reading the SessionManager properties is the first call made with the adopted
            // cookie; any failure is converted by the error service under this message id.
            sessMgr.UpdateViewData();
         }
         catch (Exception ex)
         {
            throw _client.ErrorService.ConvertRawServerException("Client20_VimClientConnection_LoadSession_VIError", ex);
         }
         
         // A null current session means the server did not match the cookie to a live session, so
         // this is reported as an invalid sessionId argument with the URL and the quoted id.
         if (sessMgr.CurrentSession != null)
         {
            _currentSession = new UserSessionImpl(sessMgr.CurrentSession.FullName, sessMgr.CurrentSession.Key,
               sessMgr.CurrentSession.LastActiveTime.ToLocalTime(), sessMgr.CurrentSession.Locale,
               sessMgr.CurrentSession.LoginTime.ToLocalTime(), sessMgr.CurrentSession.MessageLocale,
               sessMgr.CurrentSession.UserName, GetSoapSessionId());
         }
         else
         {
            throw EvteTo.VimAutomation.ViCore.Util10.ExceptionHelper.NewInvalidArgument("Client20_VimClientConnection_LoadSession_InvalidSessionId", "sessionId", new string[] { url, soapSessionId });
         }
         _state = VimClientConnection.ConnectionState.Connected;
         _sessionTimer.Start();

         if (AfterConnect != null)
         {
            AfterConnect(this, new ConnectionEventArgs());
         }

         return _currentSession.Key;
      }

      /// <summary>
      /// Connect using SSPI (Kerberos or NTLM)
      /// </summary>
      /// <param name="url">Server address</param>
      /// <param name="certificateValidator">Certificate validator</param>
      /// <param name="user">Out-parameter: User</param>
      /// <param name="sessionKey">Out-parameter: User session key</param>
      public void ConnectSspi(string url, IViServerCertificateValidationManager certificateValidator,
         out string user, out string sessionKey)
      {
         // Out parameters must be assigned on every path; both stay null unless a package yields a
         // session.
         sessionKey = null;
         user = null;

         _vimClient.ServiceUrl = url;
         ConnectVimClient(certificateValidator);

         // The server API version is checked against 2.5 before any SSPI attempt is made.
         _client.ConnectivityService.TryValidateApiVersionSupported(2, 5);

         EvteTo.Vim.UserSession sess = null;
         Exception exc = null;
         // Kerberos is tried first, and the loop stops at the first package whose login returns.
         List<SspiPackageType> sspiPackages = GetAvailableSspiPackages();
         foreach (SspiPackageType package in sspiPackages)
         {
            try
            {
               // The service principal name is built from the package, the URL and the service
               // class host.
               string spn = SspiHelper.CreateServiceSpn(package, url, "host");
               sess = LoginBySspiPackage(package, spn);
               break;
            }
            catch (Exception ex)
            {
               // Only the latest failure is kept, so if Kerberos and NTLM both fail, the NTLM
               // error is the one thrown.
               exc = ex;
            }

            // After a server method fault the client is connected again, so the next package
            // starts on a fresh connection.
            if (exc is EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault)
            {
               ConnectVimClient(certificateValidator);
            }
         }

         // A successful package discards the failures of earlier packages.
         if (sess != null)
         {
            _currentSession = new UserSessionImpl(sess.FullName, sess.Key, sess.LastActiveTime.ToLocalTime(), sess.Locale,
               sess.LoginTime.ToLocalTime(), sess.MessageLocale, sess.UserName, GetSoapSessionId());
            _state = VimClientConnection.ConnectionState.Connected;
            _sessionTimer.Start();

            if (AfterConnect != null)
            {
               AfterConnect(this, new ConnectionEventArgs());
            }

            sessionKey = sess.Key;
            user = sess.UserName;
         }
         else if (exc != null)
         {
            throw exc;
         }
      }

      public ManagedObjectReference ServiceRef
      {
         get { return _svcRef; }
      }

      public VimClientConnection.ConnectionState State
      {
         get { return _state; }
      }

      public EvteTo.VimAutomation.ViCore.Interop.V1.UserSession CurrentSession
      {
         get { return _currentSession; }
      }

      /// <summary>
      /// Does nothing once _vimClient is null, so a second call, including one from the keep-alive
      /// check, has no effect.
      /// </summary>
      public void Disconnect()
      {
         if (_vimClient != null)
         {
            if (BeforeDisconnect != null)
            {
               BeforeDisconnect(this, new ConnectionEventArgs());
            }

            _sessionTimer.Stop();

            try
            {
               // Logout failures are swallowed, so the local state is still cleared and
               // AfterDisconnect is still raised.
               _vimClient.Logout();
            }
            catch { }
            _vimClient = null;
            _state = VimClientConnection.ConnectionState.Disconnected;

            if (AfterDisconnect != null)
            {
               AfterDisconnect(this, new ConnectionEventArgs());
            }
         }
      }

      /// <summary>
      /// Runs the same check as the keep-alive timer, but on the caller's thread.
      /// </summary>
      public void RefreshConnectionStatus()
      {
         CheckConnection();
      }

      #region Private Features

      /// <summary>
      /// Without a validator, the client's existing CertificateError callback is left as it is.
      /// </summary>
      private void ConnectVimClient(IViServerCertificateValidationManager certificateValidator)
      {
         if (certificateValidator != null)
         {
            _vimClient.CertificateError = certificateValidator.CertificateValidationCallback;
         }

         try
         {
            _vimClient.Connect();
         }
         catch (WebException ex)
         {
            // Only a WebException gets this handling: the certificate error history for this
            // client is cleared, the message is logged verbosely, and the original exception is
            // rethrown with its stack.
            ServerCertificateValidationManager.ClearCertificateErrorHistory(_vimClient);

            // Logging
            ExceptionHelper.WriteVerbose("ViCore_VimClientConnection_ConnectVimClient_ConnectionError", ex.Message);

            throw;
         }
      }

      /// <summary>
      /// Returns an empty string when no cookie matches. Names are compared case-insensitively, and
      /// surrounding quotes are stripped, which is the form LoadSession accepts and quotes again.
      /// </summary>
      private string GetSoapSessionId()
      {
         string sessionId = string.Empty;
         CookieCollection cookies = _vimClient.VimService.CookieContainer.GetCookies(new Uri(_vimClient.ServiceUrl));
         foreach (Cookie cookie in cookies)
         {
            if (cookie.Name.Equals(SESSION_COOKIE_NAME, StringComparison.OrdinalIgnoreCase))
            {
               sessionId = cookie.Value.Trim('\"');
               break;
            }
         }

         return sessionId;
      }

      /// <summary>
      /// Example: an OsType of win32-x86 gives Kerberos then NTLM, while linux-x64, or missing
      /// About data, gives Kerberos alone.
      /// </summary>
      private List<SspiPackageType> GetAvailableSspiPackages()
      {
         var sspiPackages = new List<SspiPackageType>() { SspiPackageType.Kerberos };
         if (_vimClient != null &&
             _vimClient.ServiceContent != null &&
             _vimClient.ServiceContent.About != null &&
             _vimClient.ServiceContent.About.OsType.ToLower().StartsWith("win32") )
         {
            sspiPackages.Add(SspiPackageType.NTLM);
         }

         return sspiPackages;
      }

      /// <summary>
      /// Runs an SSPI handshake. Each pass turns the last server token into a client token and
      /// sends it base64-encoded; on an SSPIChallenge it decodes the server token for the next
      /// pass. Any other error is converted and thrown. The loop repeats while
      /// InitializeSecurityContext reports mutual or a challenge has asked for another round.
      /// </summary>
      private EvteTo.Vim.UserSession LoginBySspiPackage(SspiPackageType sspiPackage, string serviceSpn)
      {
         var sspiHelper = new SspiHelper();

         // Both flags start true so that the first pass always runs; every
         // InitializeSecurityContext call overwrites mutual.
         bool mutual = true;
         bool tryAgain = true;

         byte[] clientToken;
         byte[] serverToken = null;
         EvteTo.Vim.UserSession sess = null;

         SessionManager sessMgr = new SessionManager(
            _vimClient,
            _vimClient.ServiceContent.SessionManager);

         while (mutual || tryAgain)
         {
            try
            {
               // serverToken is null on the first pass.
               sspiHelper.InitializeSecurityContext(out clientToken, serverToken, sspiPackage, serviceSpn, out mutual);

               var encoded = Convert.ToBase64String(clientToken);
               sess = sessMgr.LoginBySSPI(encoded, null);

               tryAgain = false;
            }
            catch (Exception exc)
            {
               // Conversion comes first because only the converted error shows whether the server
               // sent a challenge.
               var error = _client.ErrorService.ConvertRawServerException("Client20_VimClientConnection_ConnectSspi_ViError", exc);

               if (error is SSPIChallenge)
               {
                  var sspiChall = (SSPIChallenge)error;
                  serverToken = Convert.FromBase64String(sspiChall.Base64Token);
                  tryAgain = true;
               }
               else
               {
                  // Logging
                  if (error is EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault)
                  {
                     ExceptionHelper.WriteVerbose("ViCore_VimClientConnection_LoginBySspiPackage_ServerLoginError", exc.Message);
                  }

                  throw error;
               }
            }
         }

         return sess;
      }

      #endregion

      #region Session Keep-Alive Functionality

      /// <summary>
      /// Ping the server within the session keep alive loop
      /// </summary>
      private void _sessionTimer_Elapsed(object sender, ElapsedEventArgs e)
      {
         CheckConnection();
      }

      /// <summary>
      /// CurrentTime serves as a cheap round trip. Only a NotAuthenticated fault disconnects; other
      /// VimExceptions are swallowed, and other exception types propagate.
      /// </summary>
      private void CheckConnection()
      {
         try
         {
            _serviceInstance.CurrentTime();
         }
         catch (EvteTo.Vim.VimException ex)
         {
            if (ex.MethodFault is NotAuthenticated)
            {
               Disconnect();
            }
         }
      }

      #endregion

      public enum ConnectionState
      {
         Connected,
         Disconnected,
      }
   }
}

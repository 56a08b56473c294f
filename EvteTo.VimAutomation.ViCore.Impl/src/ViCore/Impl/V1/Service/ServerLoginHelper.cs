/*
 * Builds a client object for the requested API version and connects it to a server through one of
 * several login paths: an existing session id, a supplied password, stored credentials, SSPI, and
 * finally an interactive prompt. Each path looks in the client manager for a client already
 * registered for the same server and port (and user, or SSPI for the SSPI path). If one is
 * connected, it is returned instead of the new client, and its RefCount may be incremented under a
 * lock. Otherwise the freshly built client is logged in. The wasReused output reports which of
 * these happened. A ViServerConnectionException from the stored-credential or SSPI attempts aborts
 * DoLogin, while other failures let it fall through to the next path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security;
using System.Security.Principal;

using EvteTo.VimAutomation.Sdk.Interop.V1;
using InteropVimClient = EvteTo.VimAutomation.ViCore.Interop.V1.VIAutomation;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Impl.V1;
using EvteTo.VimAutomation.ViCore.Impl.V1.Service;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.Logging.SoapInterceptor;


namespace EvteTo.VimAutomation.ViCore.Impl.V1.Service
{
   /// <summary>
   /// Common login functionality
   /// </summary>
   internal static class ServerLoginHelper
   {
      /// <summary>
      /// Logs into a server using the provided credentials. Will try to login in the following order:
      /// 1) SessionId, 2) supplied user/password, 3) cached user/password in credential store, 4) SSPI.
      /// </summary>
      /// <param name="apiVersion">The api version to use for communication.</param>
      /// <param name="serverAddress">Address of the server to connect to.</param>
      /// <param name="port">Port the server is listening on.</param>
      /// <param name="protocol">Protocol to use.</param>
      /// <param name="user">User name. Could be empty.</param>
      /// <param name="password">Password. Could be empty.</param>
      /// <param name="sessionId">Session id of an existing connection to reuse. Could be empty.</param>
      /// <param name="incrementConnectionRefCount">If true, and a connection is reused, reference count will be increment.</param>
      /// <param name="certificateValidator">The certificate validator to use for validating certificate during the login process.</param>
      /// <param name="wasReused">Whether a existing connection was re-used or new one created.</param>
      /// <param name="credentialPromptCallback">The credentialPromptCallback</param>
      /// <returns>The created connection.</returns>
      public static InteropVimClient DoLogin(float apiVersion, string serverAddress, int? port, string protocol, ref string user,
         ref string password, string sessionId, bool incrementConnectionRefCount, IViServerCertificateValidationManager certificateValidator, out bool wasReused, CredentialPromptCallback credentialPromptCallback)
      {
         // The client is built before any path is chosen, so a missing client type fails before
         // any login is tried; paths that reuse a connection discard this instance.
         var client = NewClient(apiVersion);

         wasReused = false;

         // Log capture starts here so that DoLoginUseUserPass can drain the captured log as debug
         // output if it fails.
         LoggingHelper.StartLogging();

         // Without an explicit port, the default port for the protocol is used.
         var portNum = port ?? ClientManagerImpl.GetDefaultProtocolPort(protocol);

         // A session id takes precedence, so any user name and password passed with it are
         // ignored.
         if (!string.IsNullOrEmpty(sessionId))
         {
            client = DoLoginUseSessionId(protocol, sessionId, client, serverAddress, portNum, incrementConnectionRefCount, certificateValidator, out wasReused);
         }
         else if (password != null)
         {
            // Any non-null password selects this path, even an empty one; a null user then fails
            // with the NoUser error.
            client = DoLoginUseUserPass(protocol, serverAddress, portNum, client, incrementConnectionRefCount, password, user, certificateValidator, out wasReused);
         }
         else
         {
            var loggedIn = false;

            try
            {
               // With a null user, the store must hold exactly one user for this server; otherwise
               // it throws and the fallbacks below run.
               DoLoginUseCredentialStore(ref client, serverAddress, portNum, user, protocol, incrementConnectionRefCount, certificateValidator, out wasReused);
               loggedIn = true;
            }
            catch (Exception e)
            {
               // Only connection errors abort. A missing application data folder, missing stored
               // credentials and other failures are swallowed so that SSPI or the prompt can be
               // tried.
               if (e is ViServerConnectionException)
               {
                  throw;
               }
            }

            // SSPI is attempted only when no user name was given; with an explicit user and no
            // stored password, control goes straight to the prompt.
            if (!loggedIn && user == null)
            {
               try
               {
                  ExceptionHelper.WriteVerbose("ViCore_ServerLoginHelper_DoLogin_Sspi_Started", Strings.ViCore_ServerLoginHelper_Sspi_Started);
                  client = DoLoginUseSspi(protocol, client, serverAddress, portNum, incrementConnectionRefCount, certificateValidator, out wasReused);
                  ExceptionHelper.WriteVerbose("ViCore_ServerLoginHelper_DoLogin_Sspi_Succeeded", Strings.ViCore_ServerLoginHelper_Sspi_Succeeded_Message);
                  loggedIn = true;
               }
               catch (VimException e)
               {
                  ExceptionHelper.WriteVerbose("ViCore_ServerLoginHelper_DoLogin_Sspi_Failed", Strings.ViCore_ServerLoginHelper_Sspi_Failed_Message);
                  // Other VimException failures are swallowed and fall through to the prompt;
                  // exceptions that are not VimException propagate out of DoLogin.
                  if (e is ViServerConnectionException)
                  {
                     throw;
                  }
               }
            }

            if (!loggedIn && credentialPromptCallback != null)
            {
               SecureString securePassword = null;
               // User is passed by ref, so the callback can supply or change the name used for the
               // login below.
               credentialPromptCallback.Invoke(null, ref user, out securePassword);
               // A null secure password leaves loggedIn false, which ends in the
               // CredentialNotFound error.
               if (securePassword != null)
               {
                  // Password is a ref parameter, so the caller receives the prompted password as a
                  // plain string.
                  password = CommonUtil.ConvertSecureStringToString(securePassword);
                  client = DoLoginUseUserPass(protocol, serverAddress, portNum, client, incrementConnectionRefCount, password, user, certificateValidator, out wasReused);
                  loggedIn = true;
               }
            }

            if (!loggedIn)
            {
               // Reached only when every applicable path failed without raising a connection
               // error.
               throw new ViServerConnectionException("ViCore_Login_CredentialNotFound", ErrorCategory.InvalidArgument, String.Format(Strings.ViCore_Login_CredentialNotFound, serverAddress), null);
            }
         }

         return client;
      }

      private static InteropVimClient DoLoginUseSessionId(string protocol, string sessionId, InteropVimClient client, string serverAddress, int portNum, bool incrementConnectionRefCount, IViServerCertificateValidationManager certificateValidator, out bool wasReused)
      {
         // The session must be loaded first, because the user name needed for the lookup comes
         // from the loaded session.
         client.ConnectivityService.LoadSession(protocol, serverAddress, portNum, sessionId, certificateValidator);

         //after load, check if user name is in the list; if yes, reuse it; if no, that's a new user
         var user = client.ConnectivityService.CurrentUserSession.UserName;
         // The connection id is derived from server, port and user; the lookup yields the
         // registered client for that id or null.
         var connectionId = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientConnectionId(serverAddress, portNum, user);
         var newClient = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId);
         // Unlike the other paths, no RefreshConnectionStatus call precedes this check. When no
         // connected match exists, the new client holding the loaded session is returned.
         if (newClient != null && newClient.ConnectivityService.IsConnected)
         {
            wasReused = true;
            client = newClient;
            if (incrementConnectionRefCount)
            {
               // Locking on the client instance serializes RefCount increments from concurrent
               // logins that reuse the same connection.
               lock (client)
               {
                  client.RefCount++;
               }
            }
         }
         else
         {
            wasReused = false;
         }

         return client;
      }

      private static InteropVimClient DoLoginUseUserPass(string protocol, string serverAddress, int portNum, InteropVimClient client, bool incrementConnectionRefCount, string password, string user, IViServerCertificateValidationManager certificateValidator, out bool wasReused)
      {
         // A user name is required both for the connection id lookup and for the login itself.
         if (user == null)
         {
            throw new ViServerConnectionException("ViCore_ClientManager_Login_UserPass_NoUser", ErrorCategory.AuthenticationError, Strings.ViCore_ClientManager_Login_UserPass_NoUser, null);
         }

         InteropVimClient reconnectingClient;
         try
         {
            var connectionId = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientConnectionId(serverAddress, portNum, user);
            reconnectingClient = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId);
            // The status is refreshed so that the IsConnected check below reflects the current
            // state rather than a stale one.
            if (reconnectingClient != null)
            {
               ((ConnectivityServiceImpl)reconnectingClient.ConnectivityService).RefreshConnectionStatus();
            }
            // Reuse also requires VerifyUserPassword to accept the supplied password; otherwise a
            // new connection is opened for the same user rather than reusing the cached one.
            if (reconnectingClient != null && reconnectingClient.ConnectivityService.IsConnected
                                            && ((ConnectivityServiceImpl)reconnectingClient.ConnectivityService).VerifyUserPassword(password))
            {
               // we found a session; reuse it
               wasReused = true;
               client = reconnectingClient;
               if (incrementConnectionRefCount)
               {
                  lock (client)
                  {
                     client.RefCount++;
                  }
               }
            }
            else
            {
               wasReused = false;
               // no existing connection; create a new connection
               client.ConnectivityService.Login(protocol, serverAddress, portNum, user, password, certificateValidator);
            }
         }
         catch (Exception)
         {
            // On any failure, every captured log entry is written as debug output until ReadLog
            // returns null or empty, and then the original exception is rethrown unchanged.
            var log = LoggingHelper.ReadLog();
            while (!string.IsNullOrEmpty(log))
            {
               ExceptionHelper.WriteDebug("EvteTo.VimAutomation.ViCore.Impl.V1.Service.DoLoginUseUserPass.WriteDebug", log);
               log = LoggingHelper.ReadLog();
            }
            throw;
         }
         return client;
      }

      private static void DoLoginUseCredentialStore(ref InteropVimClient client, string serverAddress, int portNum, string user, string protocol, bool incrementConnectionRefCount, IViServerCertificateValidationManager certificateValidator, out bool wasReused)
      {
         // An empty or missing application data folder raises a plain exception that DoLogin treats as
         // "no stored credentials" and moves on.
         if (String.IsNullOrEmpty(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify)))
         {
            // The credential store cannot be used without an application data path.
            throw new InvalidOperationException();
         }
         // get user name and password from credentialstore
         EvteTo.Security.CredentialStore.ICredentialStore credentialStore = null;
         try
         {
            credentialStore = EvteTo.Security.CredentialStore.CredentialStoreFactory.CreateCredentialStore();
            // The user is resolved before the password lookup, and this can throw ViError when the
            // store holds zero or several users for the server.
            user = GetCredentialStoreUserIfNotSpecified(credentialStore, serverAddress, user);
            var passwordCharArray = credentialStore.GetPassword(serverAddress, user);
            // ViError is not a ViServerConnectionException, so DoLogin treats this as "no stored
            // credentials" and moves on to the next path.
            if (passwordCharArray == null)
            {
               throw new ViError("Core_GetViServer_DoLoginUseCredentialStore_CouldntFindCredentialsForThisUser", ErrorCategory.AuthenticationError, Strings.Core_GetViServer_DoLoginUseCredentialStore_CouldntFindCredentialsForThisUser, VimExceptionSeverity.VerboseError, null, null, null, client.ConnectionId);
            }

            var connectionId = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientConnectionId(serverAddress, portNum, user);
            var reconnectingClient = ViCoreServiceFactory.ViCoreService.ClientManager.GetClientByConnectionId(connectionId);
            if (reconnectingClient != null)
            {
               ((ConnectivityServiceImpl)reconnectingClient.ConnectivityService).RefreshConnectionStatus();
            }
            // Here, unlike the user/password path, a live connection for the same server, port and
            // user is reused without checking the password.
            if (reconnectingClient != null && reconnectingClient.ConnectivityService.IsConnected)
            {
               wasReused = true;
               client = reconnectingClient;  // reuse an existing connection if possible
               if (incrementConnectionRefCount)
               {
                  lock (client)
                  {
                     client.RefCount++;
                  }
               }
            }
            else
            {
               wasReused = false;
               client.ConnectivityService.Login(protocol, serverAddress, portNum, user, new string(passwordCharArray), certificateValidator);  // create a new connection
            }
            // The password characters are overwritten once the reuse-or-login decision has
            // completed.
            Array.Clear(passwordCharArray, 0, passwordCharArray.Length);
         }
         finally
         {
            // The store is closed whether the login succeeded or threw, including when the user or
            // password lookup failed.
            if (credentialStore != null)
            {
               credentialStore.Close();
            }
         }
      }

      private static InteropVimClient DoLoginUseSspi(string protocol, InteropVimClient client, string serverAddress, int portNum, bool incrementConnectionRefCount, IViServerCertificateValidationManager certificateValidator, out bool wasReused)
      {
         InteropVimClient reconnectingClient = null;
         // SSPI connections have no user name to match, so the first registered client with the
         // same server, port and SSPI authentication is taken, and later matches are never
         // examined.
         foreach (VimClient vc in ViCoreServiceFactory.ViCoreService.ClientManager.ClientList)
         {
            if (vc.Config.Server == serverAddress && vc.Config.Port == portNum && vc.Config.AuthenticationType == AuthenticationType.SSPI)
            {
               reconnectingClient = vc;
               break;
            }
         }
         // A matched client is refreshed before its IsConnected value decides between reuse and a
         // new login.
         if (reconnectingClient != null)
         {
            ((ConnectivityServiceImpl)reconnectingClient.ConnectivityService).RefreshConnectionStatus();
         }
         if (reconnectingClient != null && reconnectingClient.ConnectivityService.IsConnected)
         {
            wasReused = true;
            client = reconnectingClient;
            if (incrementConnectionRefCount)
            {
               lock (client)
               {
                  client.RefCount++;
               }
            }
         }
         else
         {
            wasReused = false;
            // No user name or password is passed; LoginBySspi authenticates the new client over
            // SSPI.
            client.ConnectivityService.LoginBySspi(protocol, serverAddress, portNum, certificateValidator);
         }
         return client;
      }

      private static string GetCredentialStoreUserIfNotSpecified(EvteTo.Security.CredentialStore.ICredentialStore store, string serverAddress, string user)
      {
         // The user names are copied into a list so that they can be counted and indexed.
         var storeUsers = new List<string>(store.GetUsernames(serverAddress));
         if (user == null)
         {
            // For example, a single stored user for the server is picked automatically, while zero
            // or two stored users raise ViError. An explicit user is returned as given, even if it
            // is not in the store.
            if (storeUsers.Count == 1)
            {
               user = storeUsers[0];
            }
            else
            {
               throw new ViError("Core_GetViServer_DoLoginUseCredentialStore_CouldntFindUserCredentialsInCredentialStore", ErrorCategory.AuthenticationError, Strings.Core_GetViServer_DoLoginUseCredentialStore_CouldntFindUserCredentialsInCredentialStore, VimExceptionSeverity.VerboseError);
            }
         }
         return user;
      }

      private static InteropVimClient NewClient(float apiVersion)
      {
         Type clientType;
         var clientManager = ViCoreServiceFactory.ViCoreService.ClientManager;
         // An API version of -1, compared within float.Epsilon, means no version was requested, so
         // the least client type is used.
         if (Math.Abs(apiVersion - (-1)) < float.Epsilon)
         {
            clientType = clientManager.GetLeastClientType();
         }
         else
         {
            clientType = clientManager.GetClientType(apiVersion);
         }

         // A null type means the client manager knows no client for the requested version.
         if(clientType == null)
         {
            throw ExceptionHelper.CreateClientSideException("Core_GetViServer_NewClient_NullClientType", ErrorCategory.NotImplemented, null, null, typeof(ViError), ResourceHelper.ResourceService, null);
         }

         // Type.EmptyTypes finds only a public parameterless instance constructor, and null is
         // returned when the type has none.
         var clientTypeCtr = clientType.GetConstructor(Type.EmptyTypes);
         if(clientTypeCtr == null)
         {
            throw ExceptionHelper.CreateClientSideException("Core_GetViServer_NewClient_NullConnectionInfo", ErrorCategory.NotImplemented, null, null, typeof(ViError), ResourceHelper.ResourceService, null);
         }

         // The cast requires the created type to implement the client interface; an incompatible
         // type raises an InvalidCastException here.
         var client = (InteropVimClient)clientTypeCtr.Invoke(new object[0]);
         return client;
      }
   }
}

/*
 * Connects to one or more cloud servers and writes a CIServer object for each connection that
 * succeeds. ProcessRecordErrorHandled takes the server list from Server or from a menu of recent
 * servers. It connects each server either with a session id or with an organization, user name and
 * password. GetOrganization, GetUsername and GetPassword resolve those three from parameters, a
 * PSCredential, the credential store or a prompt, and cache each result in its field. Certificate
 * errors during the handshake go to CIServerCertificateValidationManager. After connecting, the
 * server is recorded as recent, optionally saved to the credential store, and added to the default
 * servers variable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Net.Security;
using System.Security;
using System.Text;
using EvteTo.VimAutomation.Cloud.Commands.Resources;
using EvteTo.VimAutomation.Cloud.Commands.Util;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using V1Interop = EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Types.V1;
using EvteTo.VimAutomation.Sdk.Interop.V1;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10Ps;
using EvteTo.VimAutomation.Sdk.Util10Ps.BaseCmdlet;
using Util10Sdk = EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10.Certificate;
using EvteTo.VimAutomation.ViCore.Util10Ps.Certificate;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10Ps;
using EvteTo.Security.CredentialStore;
using RecentServerManager = EvteTo.VimAutomation.Cloud.Commands.Util.RecentServerManager;
using SharedParameterHelper = EvteTo.VimAutomation.ViCore.Util10.SharedParameterHelper;

namespace EvteTo.VimAutomation.Cloud.Commands.Cmdlets
{
    /// <summary>
    /// There are three parameter sets: "default" connects with credentials, "sessionid" reuses a
    /// session and "menu" picks a recent server. The default set applies when binding cannot tell
    /// them apart.
    /// </summary>
    [Cmdlet(VerbsCommunications.Connect, "CIServer", ConfirmImpact = ConfirmImpact.High,
        SupportsShouldProcess = true, DefaultParameterSetName = DefaultParameterSetName)]
    [OutputType(typeof(CIServer))]
    public class ConnectCIServer : ErrorCallbackCmdletBase
    {
        #region Fields

        private const string DefaultParameterSetName = "default";
        private const string MenuParameterSetName = "menu";
        private const string SessionIdParameterSetName = "sessionid";
        /// <summary>
        /// The menu reads the recent list under this group name and a successful connect adds to
        /// it, so both see the same list.
        /// </summary>
        private const string RecentVCloudServersGroupName = "RecentVCloudServers";
        /// <summary>
        /// Credential store user entries have the form "user:organization", built by
        /// CompileCredentialStoreEntry and split by ParseCredentialStoreEntry.
        /// </summary>
        private const char CredentialStoreUserEntrySeparator = ':';
        /// <summary>
        /// This is the name of the environment variable whose non-empty value
        /// CredentialStoreIsAvailable takes as the sign that the credential store can be used.
        /// </summary>
        private const string APP_DATA_DIR = "appdata";

        // Backer fields for input parameters
        private string[] _server;
        /// <summary>
        /// The user, password and organization fields first hold the bound parameters.
        /// GetOrganization, GetUsername and GetPassword later overwrite them with the values they
        /// resolve.
        /// </summary>
        private PSCredential _credential;
        private string _user;
        private string _password;
        private string _sessionId;

        // Backer fields for optional parameters
        private int _port = 443;
        /// <summary>
        /// With neither Protocol nor Port changed, the connection goes to https on port 443.
        /// </summary>
        private string _protocol = "https";

        // Helpers
        private readonly MessageHelper _messageHelper;
        private readonly ParameterBackupHelper _parameterBackupHelper;

        /// <summary>
        /// The field holds the Org parameter until GetOrganization replaces it with the resolved
        /// organization, "System" when nothing else is found.
        /// </summary>
        private string _organization;
        private bool _notDefault;
        private bool _saveCredentials;
        private bool _menu;

        #endregion

        public ConnectCIServer()
        {
            // The backup helper is created first because MessageHelper takes it as a constructor
            // argument.
            _parameterBackupHelper = new ParameterBackupHelper(this);
            _messageHelper = new MessageHelper(this, _parameterBackupHelper);
        }
        #region Input Cmdlet Parameters

        /// <summary>
        /// Server is mandatory in the default and sessionid sets only. In the menu set,
        /// ProcessRecordErrorHandled fills _server from the chosen entry.
        /// </summary>
        [Parameter(ParameterSetName = DefaultParameterSetName, Position = 0,
          Mandatory = true)]
        [Parameter(ParameterSetName = SessionIdParameterSetName, Position = 0,
          Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string[] Server
        {
            get { return _server; }
            set { _server = value; }
        }

        [Parameter(ParameterSetName = DefaultParameterSetName)]
        public string Org { get { return _organization; } set { _organization = value; } }

        /// <summary>
        /// Credential cannot be combined with a non-empty User or Password; CheckParameters rejects
        /// that combination.
        /// </summary>
        [Parameter(ParameterSetName = DefaultParameterSetName)]
        [ValidateNotNullOrEmpty]
        public PSCredential Credential { get { return _credential; } set { _credential = value; } }


        [Alias("Username")]
        [Parameter(ParameterSetName = DefaultParameterSetName)]
        public string User { get { return _user; } set { _user = value; } }

        [Parameter(ParameterSetName = DefaultParameterSetName)]
        public string Password { get { return _password; } set { _password = value; } }


        /// <summary>
        /// SessionId can be given as the second positional argument after the server list.
        /// </summary>
        [Parameter(ParameterSetName = SessionIdParameterSetName, Position = 1,
          Mandatory = true)]
        public string SessionId { get { return _sessionId; } set { _sessionId = value; } }
        #endregion

        #region Optional Cmdlet Parameters

        /// <summary>
        /// Protocol has no Parameter attribute, so it is not bound from the command line and keeps
        /// "https" unless set in code.
        /// </summary>
        public string Protocol { get { return _protocol; } set { _protocol = value; } }

        [Parameter(ParameterSetName = DefaultParameterSetName)]
        [Parameter(ParameterSetName = SessionIdParameterSetName)]
        public int Port { get { return _port; } set { _port = value; } }

        /// <summary>
        /// NotDefault skips adding the connected server to the default cloud servers variable. It
        /// does not affect output.
        /// </summary>
        [Parameter(ParameterSetName = DefaultParameterSetName)]
        [Parameter(ParameterSetName = SessionIdParameterSetName)]
        public SwitchParameter NotDefault { get { return _notDefault; } set { _notDefault = value; } }

        /// <summary>
        /// Credentials are saved only after a successful connect and only when
        /// CredentialStoreIsAvailable returns true; otherwise the switch has no effect.
        /// </summary>
        [Parameter(ParameterSetName = DefaultParameterSetName)]
        public SwitchParameter SaveCredentials { get { return _saveCredentials; } set { _saveCredentials = value; } }

        [Parameter(ParameterSetName = MenuParameterSetName, Mandatory = true)]
        public SwitchParameter Menu { get { return _menu; } set { _menu = value; } }

        #endregion

        #region Base Cmdlet Overrides

        protected override void WriteNonTerminatingEventToUi(VimException ex)
        {
            _messageHelper.WriteNonTerminatingEventToUi(ex);
        }

        protected override void BeginProcessingErrorHandled()
        {
            CheckParameters();
        }

        /// <summary>
        /// This runs once in BeginProcessing, so a Credential passed together with a non-empty User
        /// or Password fails before any server is contacted. Credential alone, or User and Password
        /// alone, passes.
        /// </summary>
        private void CheckParameters()
        {
            if (_credential != null)
            {
                if (!String.IsNullOrEmpty(_user) || !String.IsNullOrEmpty(_password))
                {
                    throw new ParameterBindingException(
                      Strings.Core_ConnectCIServer_CheckParameters_BothPassAndCredentialPassed);
                }
            }
        }

        /// <summary>
        /// Each server gets its own connect attempt. A failure for one server is reported and the
        /// loop moves on, except for non-Vim exceptions rethrown by HandleConnectError, which leave
        /// this method.
        /// </summary>
        protected override void ProcessRecordErrorHandled()
        {
            if (ParameterSetName == MenuParameterSetName)
            {
                string selectedServer = SelectServerFromMenu();
                // A null or empty result covers a cancelled menu, no recent entries, no host UI or
                // a failed read of the recent list. In each case nothing is connected.
                if (String.IsNullOrEmpty(selectedServer))
                {
                    return;
                }

                _server = new string[] { selectedServer };
            }

            // The Get methods overwrite these fields with resolved, stored or prompted values. The
            // bound values are kept here so each iteration can restore them.
            string boundOrganization = _organization;
            string boundUser = _user;
            string boundPassword = _password;

            foreach (string inputServer in _server)
            {
                // Each server starts from the bound parameters, not from values cached for another server.
                _organization = boundOrganization;
                _user = boundUser;
                _password = boundPassword;
                try
                {
                    /////////////////////////////
                    // CONNECT
                    V1Interop.CIServerInterop cloudServer = null;

                    List<Exception> connectExceptions = new List<Exception>();
                    // A new validation manager is made for each server, so the host, thumbprint
                    // and warning recorded during one handshake never carry over to the next.
                    var certificateValidationMgr = new CIServerCertificateValidationManager(new InvalidCertificateCIMediator(Host.UI, _messageHelper));
                    string currentServer = inputServer;

                    try
                    {
                        // Session connect
                        if (ParameterSetName == SessionIdParameterSetName)
                        {
                            // A session connect uses only server, protocol, port and session id;
                            // no organization, user or password is resolved.
                            cloudServer = CIServiceFactory.CICoreService.ClientManager.ConnectCloudServer(currentServer,
                                _protocol, _port, _sessionId,
                                new RemoteCertificateValidationCallback(certificateValidationMgr.RemoteCertificateValidationHandler));
                        }
                        // Credential connect
                        else
                        {
                            // C# evaluates arguments left to right, so GetOrganization and
                            // GetUsername cache _organization and _user before GetPassword builds
                            // its credential store key from them. A password entered at
                            // GetUsername's prompt is also stored in _password, where GetPassword
                            // picks it up.
                            cloudServer = CIServiceFactory.CICoreService.ClientManager.ConnectCloudServer(
                                currentServer, _protocol, _port, GetOrganization(currentServer),
                                GetUsername(currentServer), GetPassword(currentServer),
                                new RemoteCertificateValidationCallback(certificateValidationMgr.RemoteCertificateValidationHandler));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Trust failures are dropped: nothing is reported for them, cloudServer
                        // stays null and the server produces no output.
                        if (!IsTrustFailureException(ex))
                        {
                            // Other failures are kept for HandleConnectError. They include the
                            // ParameterBindingException raised when no user name or password can
                            // be resolved.
                            connectExceptions.Add(ex);
                        }
                    }

                    // A non-Vim exception rethrown here escapes the VimException catch below, so
                    // the loop ends and later servers are not attempted.
                    HandleConnectError(connectExceptions);

                    /////////////////////////////
                    // POST CONNECT
                    if (cloudServer != null)
                    {
                        // Add the server to recent list
                        try
                        {
                            // The recent list records the name the server object reports, which
                            // the menu later offers.
                            new RecentServerManager(RecentVCloudServersGroupName).RegisterRecentServerHit(
                                cloudServer.Name);
                        }
                        catch (Exception ex)
                        {
                            // Do not fail connect if registering the recent servers fails
                            WriteWarning(ex.Message);
                        }

                        if (_saveCredentials && CredentialStoreIsAvailable())
                        {
                            ICredentialStore _credentialStore = CredentialStoreFactory.CreateCredentialStore(false);
                            // The entry is keyed by the server string as typed. The Get calls
                            // return the values cached during the connect, so nothing is prompted
                            // again. For example, user "admin" in org "Org1" is stored as
                            // "admin:Org1".
                            _credentialStore.AddPassword(inputServer, CompileCredentialStoreEntry(GetOrganization(inputServer), GetUsername(inputServer)), GetPassword(inputServer).ToCharArray());
                        }

                        // Add the server to the default cloud servers variable
                        if (!_notDefault)
                        {
                            // This runs once per connected server, each time with a one-item list.
                            SessionStateManager.AddServerToDefaultCloudServersPSVariable
                                (new List<V1Interop.CIServerInterop> { cloudServer }, SessionState, Host);
                        }

                        // Output
                        WriteObject(cloudServer);
                    }
                }
                catch (VimException ex)
                {
                    // A VimException from the post-connect steps is passed to the error service,
                    // and the loop continues with the next server.
                    CoreServiceFactory.CoreService.ErrorService.ProcessError(ex);
                    continue;
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Each exception is reported at a level matching its severity. Only exceptions that are
        /// not VimException are rethrown, and the first one rethrown stops processing of the rest
        /// of the list.
        /// </summary>
        private void HandleConnectError(List<Exception> connectExceptions)
        {
            // Handle any error that was thrown when connecting
            foreach (Exception ex in connectExceptions)
            {
                // Null entries and thread aborts are skipped without any output.
                if (ex == null || ex is System.Threading.ThreadAbortException)
                {
                    continue;
                }

                VimException vimEx = ex as VimException;

                if (vimEx != null)
                {
                    switch (vimEx.Severity)
                    {
                        // Error and Terminating are both written as non-terminating errors, so the
                        // cmdlet keeps running.
                        case VimExceptionSeverity.Error:
                        case VimExceptionSeverity.Terminating:
                            _messageHelper.WriteNonTerminatingError(vimEx);
                            break;
                        case VimExceptionSeverity.Warning:
                            _messageHelper.WriteWarningMessage(vimEx.Message);
                            break;
                        case VimExceptionSeverity.Info:
                        case VimExceptionSeverity.VimDebug:
                            WriteVerbose(vimEx.Message);
                            break;
                        case VimExceptionSeverity.Diagnostic:
                            WriteDebug(vimEx.Message);
                            break;
                        default:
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
        /// Returns the chosen recent server, or null when the list cannot be read, is empty, the
        /// host has no UI or input ends.
        /// </summary>
        private string SelectServerFromMenu()
        {
            string selectedServer = null;

            string[] recentServers = null;

            try
            {
                // If reading the list fails, only a warning is written and null is returned, so no
                // connect is attempted.
                recentServers = new RecentServerManager(RecentVCloudServersGroupName).GetRecentServerList();
            }
            catch (Exception ex)
            {
                WriteWarning(ex.Message);
                return selectedServer;
            }

            if (Util10Sdk.CommonUtil.IsEmpty(recentServers))
            {
                WriteWarning(Strings.Core_ConnectCIServer_SelectServerFromMenu_NoRecentServerEntries);
            }
            else if (Host.UI == null)
            {
                WriteWarning(Strings.Core_ConnectCIServer_SelectServerFromMenu_HostUINotAvailable);
            }
            else // everything up until now looks okay
            {
                // The list is shown again after every invalid answer until a valid number is
                // entered or input ends.
                while (true)
                {
                    Host.UI.WriteLine(Strings.Core_ConnectCIServer_SelectServerFromMenu_SelectSeverFromList);
                    for (int i = 0; i < recentServers.Length; i++)
                    {
                        // The menu is numbered from 1, while the array is indexed from 0.
                        Host.UI.WriteLine(string.Format("[{0}] {1}", i + 1, recentServers[i]));
                    }

                    string input = Host.UI.ReadLine();
                    if (input == null) // CTRL+C
                    {
                        break;
                    }

                    int inputNum;
                    if (int.TryParse(input, out inputNum)) // input might be a string, so check carefully
                    {
                        // Input "2" becomes index 1 and selects the second server. "0", a number
                        // past the list or non-numeric text shows the list again.
                        inputNum--;
                        if (inputNum >= 0 && inputNum < recentServers.Length)
                        {
                            selectedServer = recentServers[inputNum];
                            break;
                        }
                    }
                }
            }
            return selectedServer;
        }

        /// <summary>
        /// The organization comes from the Org parameter or, when no Credential is given, from the
        /// single stored entry for the host. Otherwise it falls back to "System". The result is
        /// cached in _organization.
        /// </summary>
        private string GetOrganization(string host)
        {
            string organization = null;

            // If Org parameter is specified
            if (!String.IsNullOrEmpty(_organization))
            {
                organization = _organization;
            }
            // Org is not specified & neither a Credentials nor Password is given
            // => test for stored organization from the windows Credential store
            else if (_credential == null && UseCredentialStore())
            {
                // The stored entry is used only when exactly one user entry exists for the host;
                // with none or several, the result falls back to "System".
                var credStore = CredentialStoreFactory.CreateCredentialStore(false);
                List<string> storedUsernames = new List<string>(credStore.GetUsernames(host));
                if (storedUsernames.Count == 1)
                {
                    string username;
                    ParseCredentialStoreEntry(storedUsernames[0], out organization, out username);

                    if (_credential != null && !string.Equals(username, RemoveUsernamePrefix(Credential.UserName), StringComparison.OrdinalIgnoreCase))
                    {
                        organization = String.Empty;
                    }
                }
            }

            // An empty result, including one from a malformed stored entry, becomes the "System"
            // organization.
            if (String.IsNullOrEmpty(organization))
            {
                organization = "System";
            }

            _organization = organization;

            return organization;
        }

        /// <summary>
        /// TrimStart removes every leading backslash: "\\admin" becomes "admin", while
        /// "DOMAIN\\admin" is unchanged.
        /// </summary>
        private static string RemoveUsernamePrefix(string username)
        {
            return username.TrimStart('\\');
        }

        /// <summary>
        /// For example, username "admin" with organization "Org1" gives "admin:Org1".
        /// </summary>
        private static string CompileCredentialStoreEntry(string organization, string username)
        {
            return string.Format("{0}{1}{2}", username, CredentialStoreUserEntrySeparator, organization);
        }

        /// <summary>
        /// Only an entry with exactly one separator is parsed. "admin:Org1" gives user "admin" and
        /// organization "Org1"; "admin" or "a:b:c" gives empty strings for both.
        /// </summary>
        private static void ParseCredentialStoreEntry(string entry, out string organization, out string username)
        {
            string[] parsedEntry = entry.Split(CredentialStoreUserEntrySeparator);
            organization = string.Empty;
            username = string.Empty;
            if (parsedEntry.Length == 2)
            {
                username = parsedEntry[0];
                organization = parsedEntry[1];
            }
        }

        /// <summary>
        /// The user name comes from the User parameter, then the credential's name without leading
        /// backslashes, then the single stored entry for the host, then an interactive prompt. The
        /// result is cached in _user.
        /// </summary>
        private string GetUsername(string host)
        {
            string username = null;

            // If User parameter is specified
            if (!String.IsNullOrEmpty(_user))
            {
                username = _user;
            }
            // If Credentials are provided
            else if (_credential != null)
            {
                username = RemoveUsernamePrefix(_credential.UserName);
            }
            else if (UseCredentialStore())
            {
                var credStore = CredentialStoreFactory.CreateCredentialStore(false);
                List<string> storedUsernames = new List<string>(credStore.GetUsernames(host));
                if (storedUsernames.Count == 1)
                {
                    string organization;
                    ParseCredentialStoreEntry(storedUsernames[0], out organization, out username);
                }
            }
            // The prompt runs only when the host is interactive. Outside it, a missing user name
            // leads straight to the exception below.
            if (String.IsNullOrEmpty(username) && SharedParameterHelper.InInteractiveMode(Host.UI))
            {
                SecureString password = null;
                SharedParameterHelper.PromptForCredential(ref username, ref password, host, Host.UI);
                if (password != null)
                {
                    // The prompted password goes into _password, so the later GetPassword call
                    // returns it without asking again.
                    _password = Util10Sdk.CommonUtil.ConvertSecureStringToString(password);
                }
            }

            if (String.IsNullOrEmpty(username))
            {
                throw new ParameterBindingException("Cloudn't determine username");
            }

            _user = username;

            return username;
        }

        /// <summary>
        /// The password comes from the Password parameter, then the credential's password, then the
        /// credential store entry for this host, organization and user. An empty result throws.
        /// </summary>
        private string GetPassword(string host)
        {
            string password = null;

            // If Password parameter is specified
            if (!String.IsNullOrEmpty(_password))
            {
                password = _password;
            }
            // If Credentials are provided
            else if (_credential != null && _credential.Password != null)
            {
                password = Util10Sdk.CommonUtil.ConvertSecureStringToString(_credential.Password);
            }
            else if (UseCredentialStore())
            {
                var credStore = CredentialStoreFactory.CreateCredentialStore(false);
                // The lookup key is built from the _organization and _user that the earlier Get
                // calls cached. Called before them, the key would use the bound values or nulls
                // instead.
                var credStorePass = credStore.GetPassword(host, CompileCredentialStoreEntry(_organization, _user));
                if (credStorePass != null)
                {
                    password = new string(credStorePass);
                }
            }

            if (String.IsNullOrEmpty(password))
            {
                // Outside interactive mode, or when the store has no matching entry, connecting
                // with credentials fails here. The exception reaches HandleConnectError, which
                // rethrows it.
                throw new ParameterBindingException("Couldn't determine password.");
            }

            _password = password;

            return password;
        }

        /// <summary>
        /// Only the presence of the environment variable is checked, not the store itself.
        /// </summary>
        private bool CredentialStoreIsAvailable()
        {
            return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(APP_DATA_DIR));
        }
        private bool UseCredentialStore()
        {
            // A non-null password, even an empty bound one, disables the store lookup.
            return (_password == null && CredentialStoreIsAvailable());
        }
        #endregion

        #region certificate routine implementation
        /// <summary>
        /// Lets certificate validation talk to the host: warnings go through the cmdlet's message
        /// helper and the invalid-certificate prompt uses the host UI.
        /// </summary>
        private class InvalidCertificateCIMediator : IInvalidCertificateMediator
        {
            private System.Management.Automation.Host.PSHostUserInterface _ui;
            private MessageHelper _messageHelper;

            public InvalidCertificateCIMediator(System.Management.Automation.Host.PSHostUserInterface ui,
              MessageHelper messageHelper)
            {
                this._ui = ui;
                _messageHelper = messageHelper;
            }

            public IInvalidCertificateUiEventRequest PollForRequest() { throw new Exception("The method or operation is not implemented."); }

            public PromptAction PromptInvalidCertificateAction(string warningMessage)
            {
                // The warning is written before the prompt, so the user sees the errors when
                // choosing an action.
                _messageHelper.WriteWarningMessage(warningMessage);
                return SharedCertificateHelper.PromptForInvalidCertificateAction(this._ui);
            }

            public void ReportRequestCompleted(PromptAction promptAction) { throw new Exception("The method or operation is not implemented."); }

            public void ReportWriteWarningCompleted() { throw new Exception("The method or operation is not implemented."); }

            public int TimeoutMs { get { throw new Exception("The method or operation is not implemented."); } }

            public IInvalidCertificateUiEventRequest UiEventRequest { get { throw new Exception("The method or operation is not implemented."); } }

            public void WriteValidationWarning(string warningMessage)
            {
                _messageHelper.WriteWarningMessage(warningMessage);
            }
        }
        /// <summary>
        /// Keeps the state of the most recent handshake (thumbprint, host, warning text and chosen
        /// action) and passes itself to the shared prompt helper that decides whether to proceed.
        /// </summary>
        private class CIServerCertificateValidationManager : IServerCertificateValidationManager
        {
            private IInvalidCertificateMediator _mediator;
            private string _host;
            private string _thumbprint;
            private string _warning;
            private PromptAction _promptAction;

            public CIServerCertificateValidationManager(IInvalidCertificateMediator mediator)
            {
                Mediator = mediator;
            }

            #region IServerCertificateValidationManager interface

            public string CertificateThumbprint
            {
                get { return _thumbprint; }
                private set { _thumbprint = value; }
            }

            public string Host
            {
                get { return _host; }
                private set { _host = value; }
            }

            public IInvalidCertificateMediator Mediator
            {
                get { return _mediator; }
                private set { _mediator = value; }
            }

            public PromptAction PromptActionSelected
            {
                get { return _promptAction; }
                set { _promptAction = value; }
            }

            public string WarningMessage
            {
                get { return _warning; }
                set { _warning = value; }
            }

            #endregion

            public bool RemoteCertificateValidationHandler(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
            {
                // With no SSL policy errors, the certificate is accepted and nothing is prompted.
                bool proceedOnValidateCertificateFailed = true;

                // The thumbprint is recorded on every call, even when the certificate has no
                // errors.
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificate2 =
                  new System.Security.Cryptography.X509Certificates.X509Certificate2(certificate);
                // Thumbprint:
                CertificateThumbprint = certificate2.Thumbprint;

                if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
                {
                    // When the sender is not an HttpWebRequest, the host is an empty string and
                    // the store lookup below uses that.
                    Host = ConnectCIServer.GetHostname(sender);

                    // A stored exception for this host and thumbprint accepts the certificate
                    // without any warning or prompt.
                    if (!TrustedCertificateStore.HasCertificateException(Host, CertificateThumbprint))
                    {
                        string warningMessage = string.Empty;

                        StringBuilder sslPolicyErrorsStringBuilder = new StringBuilder();
                        SslPolicyErrorsInformation.BuildErrorList(sslPolicyErrors, chain, certificate2,
                          System.Net.Security.SslPolicyErrors.None, sslPolicyErrorsStringBuilder);

                        BadCertificateAction badCertificateAction = SettingsManager.InvalidCertificateAction;

                        // When no invalid-certificate action is configured, the user is prompted.
                        if (badCertificateAction == BadCertificateAction.Unset)
                        {
                            badCertificateAction = BadCertificateAction.Prompt;
                        }

                        // With Ignore, the warning is an empty string rather than the list
                        // of errors.
                        if (badCertificateAction != BadCertificateAction.Ignore)
                        {
                            warningMessage = sslPolicyErrorsStringBuilder.ToString();
                        }

                        // The callback writes it (Warn, Fail) or shows it with the prompt.
                        WarningMessage = warningMessage;
                        // The returned flag is the handshake result; false rejects the certificate
                        // and makes the connect fail.
                        proceedOnValidateCertificateFailed =
                          SharedCertificateHelper.PromptForInvalidCertificateActionCallback(badCertificateAction,
                              this);
                    }
                }

                return proceedOnValidateCertificateFailed;
            }
        }
        #endregion

        /// <summary>
        /// Returns true only for a CIException whose inner exception is a WebException with status
        /// TrustFailure. A bare WebException with that status returns false.
        /// </summary>
        private static bool IsTrustFailureException(Exception ex)
        {
            bool isTrustFailureException = false;
            if (ex is CIException)
            {
                CIException ciex = ex as CIException;
                if (ciex.InnerException != null && ciex.InnerException is WebException)
                {
                    WebException wex = ciex.InnerException as WebException;
                    if (wex.Status == WebExceptionStatus.TrustFailure)
                    {
                        isTrustFailureException = true;
                    }
                }
            }
            return isTrustFailureException;
        }

        private static string GetHostname(object sender)
        {
            // Non-HTTP senders yield an empty host name.
            string hostname = String.Empty;
            HttpWebRequest request = sender as HttpWebRequest;
            if (request != null)
            {
                hostname = request.Address.Host;
            }
            return hostname;
        }
    }
}

namespace EvteTo.VimAutomation.Cloud.Commands
{
    /// <summary>
    /// Receives the cloud core service from the component framework through OnComponentsInitialized
    /// and provides no services of its own.
    /// </summary>
    public class CICmdletsComponentImpl : EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement.ComponentInterop
    {
        private EvteTo.VimAutomation.Cloud.Interop.Service.V1.CICoreServiceInterop _ciCoreService;

        public EvteTo.VimAutomation.Cloud.Interop.Service.V1.CICoreServiceInterop CICoreService
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                // The value is null until OnComponentsInitialized has run.
                return _ciCoreService;
            }
        }

        public void Initialize()
        {
        }

        public void OnComponentsInitialized(System.Collections.Generic.IDictionary<string, EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement.ComponentServiceInterop> requiredServiceList)
        {
            // The dictionary must contain the key "CICoreService" with a matching service type.
            // Otherwise the indexer or the cast throws.
            _ciCoreService = (EvteTo.VimAutomation.Cloud.Interop.Service.V1.CICoreServiceInterop)requiredServiceList["CICoreService"];
        }

        public void Uninitialize()
        {
        }

        public EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement.ComponentServiceInterop[] ProvidedServices
        {
            // Each read returns a new empty array.
            get { return new EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement.ComponentServiceInterop[0]; }
        }
    }
}

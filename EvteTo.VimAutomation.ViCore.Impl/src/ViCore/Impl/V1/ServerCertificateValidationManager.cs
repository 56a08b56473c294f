/*
 * Decides whether a server's TLS certificate is accepted during connection setup, and remembers
 * per host and port what was seen and decided so the user is asked again only when something
 * changes. RemoteCertificateValidationHandler does the work; CertificateValidationCallback adapts
 * it to the client library's certificate error event, and the two AllowAll callbacks accept
 * everything. A host with a certificate exception in TrustedCertificateStore passes without
 * prompting. The three static history dictionaries use one key, host:port from GetRequestKey, and
 * every instance shares them; ClearCertificateErrorHistory removes entries so the next error
 * prompts again.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Collections.Generic;

using EvteTo.Security.CredentialStore;
using EvteTo.VimAutomation.ViCore.Impl.Resources;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Interop.V1.Certificate;
using EvteTo.VimAutomation.ViCore.Interop.V1.Service;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;
using EvteTo.VimAutomation.ViCore.Util10.Certificate;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   /// Class that handles the certificate validation as a callback
   /// </summary>
   public class ServerCertificateValidationManager :
      IViServerCertificateValidationManager,
      IServerCertificateValidationManager
   {
      /// <summary>
      /// The custom callback that is called when a mediator needs to be invoked
      /// </summary>
      private readonly InvalidCertificatePromptCallback _invalidCertificatePromptCallback;

      /// <summary>
      /// The SSL policy errors history
      /// </summary>
      private static Dictionary<string, SslPolicyErrors> sslErrorsHistory = new Dictionary<string, SslPolicyErrors>();

      /// <summary>
      /// The SSL policy errors history for the Ignore selection
      /// </summary>
      private static Dictionary<string, bool> sslIgnoreErrorsHistory = new Dictionary<string, bool>();

      /// <summary>
      /// The certificate thumbprint the SSL policy errors history refers to
      /// </summary>
      private static Dictionary<string, string> sslThumbprintHistory = new Dictionary<string, string>();

      /// <summary>
      /// The mediator parameter (if anyone should want to use it)
      /// </summary>
      private IInvalidCertificateMediator _mediator;

      /// <summary>
      /// The prompt Action Selected field
      /// </summary>
      private PromptAction _promptActionSelected;

      /// <summary>
      /// The server host
      /// </summary>
      private string _host;

      /// <summary>
      /// The certificate thumbprint
      /// </summary>
      private string _certificateThumbprint;

      /// <summary>
      /// The certificate warning message
      /// </summary>
      private string _warningMessage;

      /// <summary>
      /// Initializes a new instance of the ServerCertificateValidationManager class.
      /// </summary>
      public ServerCertificateValidationManager()
      {
         this._invalidCertificatePromptCallback = null;
         this.Mediator = null;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="T:ServerCertificateValidationManager" /> class.
      /// </summary>
      /// <param name="invalidCertificatePromptCallback">A custom callback that is called when a mediator needs to be invoked</param>
      /// <param name="mediator">The mediator parameter (if anyone should want to use it)</param>
      public ServerCertificateValidationManager(
         InvalidCertificatePromptCallback invalidCertificatePromptCallback,
         InvalidCertificateMediator mediator)
      {
         this._invalidCertificatePromptCallback = invalidCertificatePromptCallback;
         this.Mediator = mediator;
      }

      /// <summary>
      /// Gets or sets the Prompt Action
      /// </summary>
      /// <value>
      /// The Prompt Action value.
      /// </value>
      public PromptAction PromptActionSelected
      {
         get
         {
            return this._promptActionSelected;
         }

         set
         {
            this._promptActionSelected = value;
         }
      }

      /// <summary>
      /// Gets the mediator parameter (if anyone should want to use it)
      /// </summary>
      /// <value>
      /// The mediator.
      /// </value>
      public IInvalidCertificateMediator Mediator
      {
         get
         {
            return this._mediator;
         }

         private set
         {
            this._mediator = value;
         }
      }

      /// <summary>
      /// Gets the server host
      /// </summary>
      /// <value>
      /// The server host.
      /// </value>
      public string Host
      {
         get { return this._host; }
         private set { this._host = value; }
      }

      /// <summary>
      /// Gets the certificate thumbprint
      /// </summary>
      /// <value>
      /// The certificate thumbprint.
      /// </value>
      public string CertificateThumbprint
      {
         get { return this._certificateThumbprint; }
         private set { this._certificateThumbprint = value; }
      }

      /// <summary>
      /// Gets or sets the certificate warning message.
      /// </summary>
      /// <value>
      /// The certificate warning message.
      /// </value>
      public string WarningMessage
      {
         get { return this._warningMessage; }
         set { this._warningMessage = value; }
      }

      /// <summary>
      /// This is the Remote Certificate Validation Callback. 
      /// This method should return true if the server certificate should be trusted; otherwise false. 
      /// </summary>
      /// <remarks>
      /// If the error was caused by a mismatching thumbprint (or error SslPolicyErrors.RemoteCertificateNameMismatch), 
      /// do not add an error message. If the user chose to ignore the certificate trust errors, always continue.
      /// If the user chose to accept the mismatching certificate, indicate that it is expected that 
      /// certain errors will be present the next time.
      /// If the user chose to explicitly accept the certificate, add it to the list of known certificates and continue.
      /// In all cases, continue will result in the connection establishing.
      /// If this is not a new connection, however, it is guaranteed that no errors will be returned.
      /// </remarks>
      /// <param name="sender">Who is asking for certificate validation.</param>
      /// <param name="certificate">The certificate to be checked.</param>
      /// <param name="chain">The chain to be checked.</param>
      /// <param name="sslPolicyErrors">Any validation errors.</param>
      /// <returns>True if the certificate should be considered valid , false if the certificate is invalid.</returns>
      public bool RemoteCertificateValidationHandler(
         Object sender,
         X509Certificate certificate,
         X509Chain chain,
         SslPolicyErrors sslPolicyErrors)
      {
         // Starts true so that a certificate with no errors, or a host with a certificate
         // exception, is accepted.
         var areCertificatesValid = true;
         var lastSslErrors = SslPolicyErrors.None;
         var request = sender as WebRequest;
         // Fallback key for senders that are not WebRequests with a URI; Host then stays empty,
         // and the empty host is what the trust store check receives.
         var requestKey = sender.GetHashCode().ToString();
         this.Host = string.Empty;
         if (request != null && request.RequestUri != null)
         {
            requestKey = GetRequestKey(request.RequestUri);
            this.Host = request.RequestUri.Host;
         }

         // The X509Certificate2 wrapper supplies the Thumbprint and is passed to the error list
         // builder.
         var certificate2 = new X509Certificate2(certificate);
         this.CertificateThumbprint = certificate2.Thumbprint;

         // A stored exception for this host and thumbprint skips all prompting and history updates
         // and returns true.
         if (!TrustedCertificateStore.HasCertificateException(this.Host, this.CertificateThumbprint))
         {
            string lastThumbprint;
            // Previous errors are reused only if the same certificate was seen before; otherwise
            // lastSslErrors stays None.
            if (sslErrorsHistory.ContainsKey(requestKey) &&
                sslThumbprintHistory.TryGetValue(requestKey, out lastThumbprint) &&
                lastThumbprint == this.CertificateThumbprint)
            {
               lastSslErrors = sslErrorsHistory[requestKey];
            }

            // Prompting happens only for new or changed errors. Example: a first connection with
            // RemoteCertificateChainErrors finds lastSslErrors None and prompts; a second
            // connection with the same certificate and errors finds that value stored, skips this
            // block and reuses the stored decision.
            if (sslPolicyErrors != SslPolicyErrors.None &&
                sslPolicyErrors != lastSslErrors)
            {
               var certErrors = new StringBuilder();
               // lastSslErrors is passed along with the current errors; the text collected in
               // certErrors becomes the warning.
               SslPolicyErrorsInformation.BuildErrorList(
                  sslPolicyErrors,
                  chain,
                  certificate2,
                  lastSslErrors,
                  certErrors);

               // Reset so the warning reflects only this evaluation, since WriteErrorWarning
               // appends.
               this.WarningMessage = string.Empty;

               // With the Ignore action no warning text is produced, so the callback sees an empty
               // WarningMessage.
               if (SettingsManager.InvalidCertificateAction != BadCertificateAction.Ignore)
               {
                  this.WriteErrorWarning(certErrors);
               }

               // Without a callback only the Ignore action accepts; any other action rejects.
               var acceptCertificate =
                  SettingsManager.InvalidCertificateAction == BadCertificateAction.Ignore;

               var callback = this._invalidCertificatePromptCallback;
               if (callback != null)
               {
                  // The callback receives the configured action and this manager, whose Host,
                  // CertificateThumbprint and WarningMessage are filled in by this point; its
                  // answer replaces the default.
                  acceptCertificate = callback(
                     SettingsManager.InvalidCertificateAction,
                     this);
               }

               // Stored before the history updates below so the lookup after them finds it.
               sslIgnoreErrorsHistory[requestKey] = acceptCertificate;
            }

            // Recorded even when there are no errors, so a later change from None to an error on
            // this key counts as new and prompts.
            sslErrorsHistory[requestKey] = sslPolicyErrors;
            sslThumbprintHistory[requestKey] = this.CertificateThumbprint;

            bool areValidatedInThePast;
            // With no errors the certificate is accepted whatever decision is stored; with errors
            // the stored decision sets the result.
            if (sslPolicyErrors != SslPolicyErrors.None &&
                sslIgnoreErrorsHistory.TryGetValue(requestKey, out areValidatedInThePast))
            {
               areCertificatesValid = areValidatedInThePast;
            }
         }
         return areCertificatesValid;
      }

      /// <summary>
      /// The get request key.
      /// </summary>
      /// <param name="requestUri">
      /// The request uri.
      /// </param>
      /// <returns>
      /// The <see cref="string"/>.
      /// </returns>
      private static string GetRequestKey(Uri requestUri)
      {
         var result = string.Format("{0}:{1}", requestUri.Host, requestUri.Port);
         return result;
      }

      /// <summary>
      /// Callbacks the specified obj.
      /// </summary>
      /// <param name="obj">The obj.</param>
      /// <param name="eventArgs">The <see cref="EvteTo.Vim.CertificateErrorEventArg"/> instance containing the event data.</param>
      public void CertificateValidationCallback(
         object obj,
         EvteTo.Vim.CertificateErrorEventArg eventArgs)
      {
         // The event's IgnoreError takes the handler's result, so true lets the connection go
         // ahead despite the errors.
         eventArgs.IgnoreError = this.RemoteCertificateValidationHandler(
            eventArgs.Sender,
            eventArgs.Certificate,
            eventArgs.Chain,
            eventArgs.SslPolicyErrors);
      }

      /// <summary>
      /// Callback that allows all certificate validations
      /// </summary>
      /// <param name="obj">The obj.</param>
      /// <param name="eventArgs">The <see cref="EvteTo.Vim.CertificateErrorEventArg"/> instance containing the event data.</param>
      public static void AllowAllCertificateValidationCallback(
         object obj,
         EvteTo.Vim.CertificateErrorEventArg eventArgs)
      {
         // Accepts every certificate without history or prompt.
         eventArgs.IgnoreError = true;
      }

      /// <summary>
      /// Clears the certificate error history.
      /// </summary>
      public static void ClearCertificateErrorHistory(EvteTo.Vim.VimClient client)
      {
         if (client != null)
         {
            // Builds the same host:port key as GetRequestKey from the client's ServiceUrl, so only
            // that endpoint's entries are removed.
            var requestKey = GetRequestKey(new Uri(client.ServiceUrl));
            // Once the error entry is gone, the next validation on this key sees no previous
            // errors and any error prompts again; the thumbprint entry is kept.
            sslErrorsHistory.Remove(requestKey);
            sslIgnoreErrorsHistory.Remove(requestKey);
         }
         else
         {
            // A null client clears the error and decision history for every key.
            sslErrorsHistory.Clear();
            sslIgnoreErrorsHistory.Clear();
         }
      }


      /// <summary>
      /// Callback that allows all certificate validations
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="certificate">The certificate.</param>
      /// <param name="chain">The chain.</param>
      /// <param name="sslPolicyErrors">The SSL policy errors.</param>
      /// <returns><c>true</c> if yes, <c>false</c> otherwise</returns>
      public static bool AllowAllCertificateValidationCallback(
         Object sender,
         X509Certificate certificate,
         X509Chain chain,
         SslPolicyErrors sslPolicyErrors)
      {
         // The signature matches RemoteCertificateValidationCallback so it can be assigned there;
         // it accepts every certificate.
         return true;
      }

      /// <summary>
      /// Writes the error warning.
      /// </summary>
      /// <param name="errors">The errors.</param>
      private void WriteErrorWarning(StringBuilder errors)
      {
         // Empty error text leaves WarningMessage unchanged.
         if (!string.IsNullOrEmpty(errors.ToString()))
         {
            this.WarningMessage += errors.ToString();
         }
      }
   }
}

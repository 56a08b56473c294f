using System;
using System.Net;
using System.Security;
using System.Xml.Schema;

using EvteTo.VimAutomation.ViCore.Util10.Common;
using EvteTo.VimAutomation.Sdk.Util10;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.ViCore.Impl.V1
{
   /// <summary>
   ///    Extended WebClient class, which allows for authenticated requests and
   ///    client tuning.
   /// </summary>
   internal class WebClientEx : WebClient
   {
      /// <summary>
      ///    Certificate check of this client's requests; null leaves them to the process-wide one.
      /// </summary>
      internal System.Net.Security.RemoteCertificateValidationCallback ServerCertificateValidationCallback { get; set; }

      /// <summary>
      ///    Override GetWebRequest for HttpWebRequest and set additional client
      ///    settings.
      /// </summary>
      /// <param name="address"></param>
      /// <returns></returns>
      protected override WebRequest GetWebRequest(Uri address)
      {
         // The cast assumes an HTTP or HTTPS address; any other scheme would throw
         // InvalidCastException.
         var request = ((HttpWebRequest) base.GetWebRequest(address));
         // PreAuthenticate sends credentials on the first request instead of waiting for a 401
         // challenge. The cookie login depends on this too.
         request.PreAuthenticate = true;
         // Set timeout for web client API calls.
         var webClientTimeoutMillisec = SettingsManager.WebOperationTimeoutMs;
         // The same setting covers both the connection and response wait and each stream read or
         // write, and it is read again on every request.
         request.ReadWriteTimeout = webClientTimeoutMillisec;
         request.Timeout = webClientTimeoutMillisec;
         request.ServerCertificateValidationCallback = ServerCertificateValidationCallback;
         return request;
      }

      /// <summary>
      ///    Generates WebClientEx that uses credentials as authentication.
      /// </summary>
      /// <param name="username">User name</param>
      /// <param name="password">Password</param>
      /// <returns>WebClientEx</returns>
      internal static WebClientEx CreateClientWithCredentialAuth(string username, SecureString password)
      {
         // A null password is passed through as null and not converted to plain text.
         return new WebClientEx()
         {
            Credentials =
               new NetworkCredential(username,
                                     password != null ? CommonUtil.ConvertSecureStringToString(password) : null)
         };
      }
      
      /// <summary>
      /// Generates WebClientEx using existing vim session cookie.
      /// </summary>
      /// <param name="sessionCookie">Vim session id</param>
      /// <returns>WebClientEx</returns>
      internal static WebClientEx CreateClientWithSessionReuse(string sessionCookie)
      {
         // WebClient don't allow us to provide an authentication cookie in a different way.
         // So we must set the cookie manually in the header. This bypasses the use of
         // the credentials. Otherwise WebClient won't honor the header.
         // That's why we have set PreAuthenticate to true in the overriden GetWebRequest method.
         // More info: http://support.microsoft.com/default.aspx?scid=kb;EN-US;812476
         return new WebClientEx()
         {
            Headers = {{HttpRequestHeader.Cookie, sessionCookie}}
         };
      }
   }
}

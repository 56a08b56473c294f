/*
 * Drives the client side of a Windows SSPI handshake by calling secur32 through P/Invoke. Each
 * round acquires a fresh outbound credentials handle for the current Windows account. It passes
 * the server's token, or none on the first round, to the native InitializeSecurityContext and
 * returns the next client token. It then frees the credentials handle again. The partial context
 * lives in _clientContext between rounds, so rounds must run in order on one instance, starting
 * with a null server token. CreateServiceSpn builds the target name, resolving the host through
 * DNS only for Kerberos.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.Resources;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Security
{
   public class SspiHelper
   {
      public const int ISC_REQ_CONFIDENTIALITY = 0x10;
      public const int ISC_REQ_CONNECTION = 0x800;
      public const int ISC_REQ_REPLAY_DETECT = 4;
      public const int ISC_REQ_SEQUENCE_DETECT = 8;
      /// <summary>
      /// Capacity in bytes (12288) of the output buffer allocated for every client token.
      /// </summary>
      private const int MAX_TOKEN_SIZE = 0x3000;
      private const int SEC_E_OK = 0;
      public const int SEC_I_CONTINUE_NEEDED = 0x90312;
      private const int SECPKG_CRED_OUTBOUND = 2;
      private const int SECURITY_NATIVE_DREP = 0x10;
      /// <summary>
      /// Equals the OR of the four ISC_REQ flags above: 0x800 | 0x10 | 0x8 | 0x4 = 0x81C.
      /// </summary>
      public const int STANDARD_CONTEXT_ATTRIBUTES = 0x81C;
      private readonly string _accountName;
      /// <summary>
      /// Context handle written by the first round and fed back in, then overwritten, on each later
      /// round.
      /// </summary>
      private SSPI_HANDLE _clientContext;

      [DllImport("secur32", CharSet = CharSet.Auto)]
      private static extern int AcquireCredentialsHandle(string pszPrincipal, string pszPackage, int fCredentialUse, IntPtr PAuthenticationID, 
         IntPtr pAuthData, int pGetKeyFn, IntPtr pvGetKeyArgument, ref SSPI_HANDLE phCredential, ref SSPI_INTEGER ptsExpiry);

      [DllImport("secur32")]
      private static extern int FreeCredentialsHandle(ref SSPI_HANDLE phCredential);

      [DllImport("secur32", CharSet = CharSet.Auto, SetLastError = true)]
      private static extern int InitializeSecurityContext(ref SSPI_HANDLE phCredential, ref SSPI_HANDLE phContext, string pszTargetName, 
         int fContextReq, int Reserved1, int TargetDataRep, ref SecBufferDesc SecBufferDesc, int Reserved2, out SSPI_HANDLE phNewContext, 
         out SecBufferDesc pOutput, out uint pfContextAttr, out SSPI_INTEGER ptsExpiry);

      /// <summary>
      /// This overload takes IntPtr for the context and input so the first round can pass null for
      /// both.
      /// </summary>
      [DllImport("secur32", CharSet = CharSet.Auto, SetLastError = true)]
      private static extern int InitializeSecurityContext(ref SSPI_HANDLE phCredential, IntPtr phContext, string pszTargetName, 
         int fContextReq, int Reserved1, int TargetDataRep, IntPtr pInput, int Reserved2, out SSPI_HANDLE phNewContext, 
         out SecBufferDesc pOutput, out uint pfContextAttr, out SSPI_INTEGER ptsExpiry);

      public SspiHelper()
      {
         // Captured once and used as the principal for every credentials acquisition and as the
         // default target name.
         this._accountName = WindowsIdentity.GetCurrent().Name;
      }

      public static string CreateServiceSpn(SspiPackageType package, string serviceUrl, string serviceSpnName)
      {
         if (package == SspiPackageType.Kerberos) {
            return CreateServiceSpnKerberos(serviceUrl, serviceSpnName);
         }

         // For any package other than Kerberos, the target is the current account name and
         // serviceUrl is ignored.
         return WindowsIdentity.GetCurrent().Name;
      }

      private static string CreateServiceSpnKerberos(string serviceUrl, string serviceSpnName)
      {
         string serviceSpn;
         var accessorUri = new UriBuilder(serviceUrl);
         // The SPN uses the resolved HostName, not the host as typed. For example, serviceSpnName
         // "HTTP" and a URL whose host resolves to "vc01" give "HTTP/vc01".
         var hostEntry = Dns.GetHostEntry(accessorUri.Host);

         serviceSpn = serviceSpnName + "/" + hostEntry.HostName;
         IPAddress addr;
         // A literal IP that comes back unchanged as HostName means no reverse name was found. The
         // SPN is still returned with the IP in it, and only the verbose message differs.
         if (IPAddress.TryParse(accessorUri.Host, out addr) && String.Equals(accessorUri.Host, hostEntry.HostName)) {
            ExceptionHelper.WriteVerbose(
               "ViCore_SspiHelper_CreateSpn_DnsReverseResolve_Failed", 
               string.Format(Strings.ViCore_Sspi_CreateSpn_ResolveFailed, accessorUri.Host));
         } else {
            ExceptionHelper.WriteVerbose(
               "ViCore_SspiHelper_CreateSpn_DnsReverseResolve_Succeeded",
               string.Format(Strings.ViCore_Sspi_CreateSpn_ResolveSucceeded, accessorUri.Host, hostEntry.HostName)
            );
         }

         return serviceSpn;
      }

      public void InitializeSecurityContext(out byte[] clientToken, byte[] serverToken, out bool continueProcessing)
      {
         // Shorthand for an NTLM round that targets the caller's own account name.
         this.InitializeSecurityContext(out clientToken, serverToken, SspiPackageType.NTLM, this._accountName, out continueProcessing);
      }

      public void InitializeSecurityContext(out byte[] clientToken, byte[] serverToken, SspiPackageType sspiPackage, string targetName, out bool continueProcessing)
      {
         clientToken = null;
         continueProcessing = true;
         var signExpiry = new SSPI_INTEGER();
         var credentialsHandle = new SSPI_HANDLE();
         string msg;

         // The package name comes from the enum's ToString. A nonzero status throws before any
         // buffer is allocated, so nothing needs freeing.
         if (AcquireCredentialsHandle(this._accountName, sspiPackage.ToString(), SECPKG_CRED_OUTBOUND, IntPtr.Zero, IntPtr.Zero, 0, IntPtr.Zero, 
                                      ref credentialsHandle, ref signExpiry) != 0) {
            msg = Strings.ViCore_SspiHelper_AcquireCredentialsHandle_Error;
            ExceptionHelper.WriteVerbose("ViCore_SspiHelper_InitializeSecurityContext_AcquireCredentials_Failed", msg);
            throw new SecurityException(msg);
         }

         ExceptionHelper.WriteVerbose("ViCore_SspiHelper_InitializeSecurityContext_AcquireCredentials_Succeeded",
                                      string.Format(Strings.ViCore_SspiHelper_AcquireCredentialsHandle_SuccessfulCall_TraceMessage, 
                                                    sspiPackage, this._accountName));

         // Allocated before the try so the finally can always dispose it.
         var recvBuffer = new SecBufferDesc(MAX_TOKEN_SIZE);
         int errorCode;

         try {
            uint contextAttributes;

            // A null server token marks the first round, which has no existing context and no
            // input token.
            if (serverToken == null) {
               errorCode = InitializeSecurityContext(ref credentialsHandle, IntPtr.Zero, targetName, STANDARD_CONTEXT_ATTRIBUTES, 0,
                  SECURITY_NATIVE_DREP, IntPtr.Zero, 0, out this._clientContext, out recvBuffer, out contextAttributes, out signExpiry);
            } else {
               var bufferDesc = new SecBufferDesc(serverToken);
               try {
                  // The same _clientContext field is passed as both the existing and the new
                  // context, so the handle is updated in place.
                  errorCode = InitializeSecurityContext(
                     ref credentialsHandle, ref this._clientContext, targetName, STANDARD_CONTEXT_ATTRIBUTES, 0, 
                     SECURITY_NATIVE_DREP, ref bufferDesc, 0, out this._clientContext, out recvBuffer, out contextAttributes, 
                     out signExpiry);
               } finally {
                  // The input descriptor is disposed right after the call, whether it succeeded or
                  // threw.
                  bufferDesc.Dispose();
               }
            }

            // Both success codes yield a token to send. Any other status throws after the finally
            // has released the buffer and credentials.
            switch (errorCode) {
               case SEC_E_OK:
               case SEC_I_CONTINUE_NEEDED:
                  ExceptionHelper.WriteVerbose("ViCore_SspiHelper_InitializeSecurityContext_Win32_Succeeded",
                                               string.Format(Strings.ViCore_SspiHelper_InitializeSecurityContext_SuccessfulCall_TraceMessage, sspiPackage, 
                                                             targetName));
                  clientToken = recvBuffer.GetSecBufferByteArray();
                  break;

               default:
                  var message = string.Format(Strings.ViCore_SspiHelper_InitializeSecurityContextError, sspiPackage, targetName, errorCode);
                  ExceptionHelper.WriteVerbose("ViCore_SspiHelper_InitializeSecurityContext_Win32_Failed", message);
                  throw new SecurityException(message);
            }
         } finally {
            recvBuffer.Dispose();
            // The credentials handle is freed on every round, even on failure, while the context
            // in _clientContext is kept for the next round.
            FreeCredentialsHandle(ref credentialsHandle);
         }

         // Ends up true only for SEC_I_CONTINUE_NEEDED, since other non-OK codes have thrown. The
         // caller sends clientToken to the server and calls again with the reply until this is
         // false.
         continueProcessing = (errorCode != SEC_E_OK);
      }
   }
}

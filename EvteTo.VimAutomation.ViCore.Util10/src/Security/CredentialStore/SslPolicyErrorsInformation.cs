/*
 * Turns certificate validation errors into readable lines appended to the caller's StringBuilder,
 * skipping the errors the caller says were reported already.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace EvteTo.Security.CredentialStore
{
   /// <summary>
   /// Describes the errors found when a server certificate was validated.
   /// </summary>
   public static class SslPolicyErrorsInformation
   {
      /// <summary>
      /// Appends a line for each error that is not among the errors reported before.
      /// </summary>
      public static void BuildErrorList(SslPolicyErrors errors, X509Chain chain, X509Certificate2 certificate,
         SslPolicyErrors previousErrors, StringBuilder errorList)
      {
         // Clears the bits already reported: errors NameMismatch|ChainErrors with previousErrors
         // ChainErrors leaves only NameMismatch, so only the name line is added.
         SslPolicyErrors newErrors = errors & ~previousErrors;
         if ((newErrors & SslPolicyErrors.RemoteCertificateNotAvailable) != 0)
         {
            errorList.AppendLine("The server did not present a certificate.");
         }
         if ((newErrors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0)
         {
            // With no certificate the name is empty, giving "The name of the certificate () does
            // not match the server name."
            errorList.AppendLine(string.Format("The name of the certificate ({0}) does not match the server name.",
               certificate == null ? string.Empty : certificate.GetNameInfo(X509NameType.DnsName, false)));
         }
         if ((newErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0)
         {
            // Without a chain, or with no statuses, one general line is added; otherwise each
            // status gets its own trimmed line.
            if (chain == null || chain.ChainStatus.Length == 0)
            {
               errorList.AppendLine("The certificate chain could not be validated.");
            }
            else
            {
               foreach (X509ChainStatus status in chain.ChainStatus)
               {
                  errorList.AppendLine(status.StatusInformation.Trim());
               }
            }
         }
      }
   }
}

/*
 * Parses the text of an OVF certificate file and keeps the manifest name, the signature and the
 * certificate. The expected text is a line SHA1(<manifest name>)= <hex signature> followed by a
 * PEM-wrapped X.509 certificate. CheckManifest then verifies that a manifest checksum was signed
 * by that certificate, and CheckIfTrusted validates the certificate's chain; both delegate to
 * CertificateChecker.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using EvteTo.VimAutomation.Sdk.Util10.ErrorHandling;
using EvteTo.VimAutomation.ViCore.Impl.V1.Util;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Represents an OVF certificate that is normally attached to an OVF manifest,
   /// and used to express ownership of said file as well as detect signs of 
   /// tampering or corruption.
   /// </summary>
   internal class OvfCertificate
   {
      private const string CERTIFICATE_HEADER = "-----BEGIN CERTIFICATE-----";
      private const string CERTIFICATE_FOOTER = "-----END CERTIFICATE-----";

      private X509Certificate2 _certificate;
      private string _signatureString;
      private string _manifestName;
      private string _subjectName;

      public OvfCertificate(string content)
      {
         ParseContent(content);
      }

      public string SubjectName
      {
         [DebuggerStepThrough]
         get { return _subjectName; }
      }

      public string ManifestName
      {
         [DebuggerStepThrough]
         get { return _manifestName; }
      }

      private void ParseContent(string content)
      {
         // Captures the base64 body between the PEM header and footer; line breaks are allowed
         // inside it.
         string certificateRegex = 
            String.Format("{0}(?<cert>[0-9a-zA-Z+/=\\n\\r]+){1}",
               CERTIFICATE_HEADER, CERTIFICATE_FOOTER);
         
         // The '^' anchors at the start of the content, so the SHA1 line must come first, with one
         // or more line breaks before the certificate. With IgnoreCase, 'sha1(' is also accepted.
         // Example: 'SHA1(app.mf)= 0a1b' followed by a newline and the certificate yields file
         // 'app.mf' and hash '0a1b'.
         string formatRegex =
            String.Format("^{0}[\\n\\r]+{1}", "SHA1\\((?<file>.*)\\)= (?<hash>[0-9a-fA-F]+)",
            certificateRegex);

         Match match = Regex.Match(content, formatRegex, RegexOptions.IgnoreCase);
         if (!match.Success)
         {
            throw ExceptionHelper.CreateClientSideException(
                "ViCore_Ovf_OvfCertificate_ParseContent_BadFormat",
                 ErrorCategory.Client, null, null, typeof(ViError),
                 ResourceHelper.ResourceService, null);
         }

         // Both values are lowercased and trimmed, and the name is later compared
         // case-insensitively.
         _manifestName = match.Groups["file"].Value.ToLower().Trim();
         _signatureString = match.Groups["hash"].Value.ToLower().Trim();

         string base64X509 = match.Groups["cert"].Value.Trim();
         try
         {
            // Convert.FromBase64String skips the embedded line breaks. Any decoding or certificate
            // error is rethrown as the same bad-format exception, with the cause attached.
            byte[] rawData = Convert.FromBase64String(base64X509);
            _certificate = new X509Certificate2(rawData);
         }
         catch (Exception innerEx)
         {
            throw ExceptionHelper.CreateClientSideException(
                      "ViCore_Ovf_OvfCertificate_ParseContent_BadFormat",
                      ErrorCategory.Client, null, innerEx, typeof(ViError),
                      ResourceHelper.ResourceService, null);
         }

         _subjectName = _certificate.GetNameInfo(X509NameType.SimpleName, false);
      }

      public bool CheckManifest(string manifestName, string manifestChecksum)
      {
         // A name mismatch returns false without any signature check.
         if (!_manifestName.Equals(manifestName, StringComparison.InvariantCultureIgnoreCase))
         {
            return false;
         }

         // Hex pairs become bytes; a non-hex pair throws FormatException, and an odd trailing
         // character is dropped.
         byte[] expectedSignature = HashUtilities.GetBytesFromHexString(_signatureString);
         byte[] actualChecksum = HashUtilities.GetBytesFromHexString(manifestChecksum);
         return CertificateChecker.ValidateManifestDigest(actualChecksum, expectedSignature, _certificate);
      }

      public CertificateStatus CheckIfTrusted()
      {
         return CertificateChecker.ValidateX509(_certificate);
      }
   }
}

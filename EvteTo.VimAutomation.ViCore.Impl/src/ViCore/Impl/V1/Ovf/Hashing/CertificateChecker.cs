using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Signature and chain checks for signed appliance packages.
   /// </summary>
   internal static class CertificateChecker
   {
      /// <summary>
      /// Publisher certificate hashes accepted despite an untrusted root. GetCertHashString returns
      /// the SHA-1 hash, so both constants are compared as SHA-1 thumbprints.
      /// </summary>
      private const string EvteToSHA1CertificateThumbprint = "53D83235CEBCC55D70ADD03A3E462AF3B2D96F2F";
      private const string EvteToSHA256CertificateThumbprint = "137E571F0B818A0F5C323DA27F4AECCF95980C96";

      /// <summary>
      /// Checks whether the manifest signature matches the checksum
      /// </summary>
      /// <param name="checksum">The actual checksum calculated on the manifest file</param>
      /// <param name="expectedSignature">The signed value specified in the .cert file</param>
      /// <param name="certificate">The cerificate for this signature</param>
      /// <returns>True, if the manifest has not been tampered with</returns>
      public static bool ValidateManifestDigest(byte[] checksum,
         byte[] expectedSignature, X509Certificate2 certificate)
      {
         // Verifies an RSA signature over a precomputed SHA-1 digest. Any exception, such as a
         // malformed signature or a non-RSA key, counts as a mismatch rather than an error.
         using (var provider = new RSACryptoServiceProvider())
         {
            string publicKeyXml = certificate.PublicKey.Key.ToXmlString(false);
            provider.FromXmlString(publicKeyXml);

            string oid = CryptoConfig.MapNameToOID("SHA1");
            bool result;
            try
            {
               result = provider.VerifyHash(checksum, oid, expectedSignature);
            }
            catch
            {
               return false;
            }

            return result;
         }
      }

      /// <summary>
      /// Checks whether the specified certificate is valid within the trusted framework.
      /// </summary>
      /// <param name="certificate">The certificate to check</param>
      /// <returns>A status indicating whether the certificate is untrusted, trusted or invalid.</returns>
      public static CertificateStatus ValidateX509(X509Certificate2 certificate)
      {
         // A complete trusted chain is Trusted. If Build throws, the result is Invalid; if it
         // simply fails, the per-element status decides.
         var chain = X509Chain.Create();
         bool valid;
         try
         {
            valid = chain.Build(certificate);
         }
         catch
         {
            return CertificateStatus.Invalid;
         }

         if (valid)
         {
            return CertificateStatus.Trusted;
         }

         return CheckX509ChainStatus(chain);
      }

      private static CertificateStatus CheckX509ChainStatus(X509Chain chain)
      {
         // The first problem found decides the result. An untrusted root is forgiven only for the
         // listed publisher certificates; any other flag, such as expiry or revocation, means
         // Invalid.
         foreach (X509ChainElement element in chain.ChainElements)
         {
            foreach (X509ChainStatus status in element.ChainElementStatus)
            {
               if (status.Status == X509ChainStatusFlags.NoError)
               {
                  continue;
               }

               if (status.Status == X509ChainStatusFlags.UntrustedRoot)
               {
                  // Check whether it is one of the known self-signed publisher certificates
                  X509Certificate2 certificate = element.Certificate;
                  if (String.Equals(certificate.GetCertHashString(),
                     EvteToSHA256CertificateThumbprint,
                     StringComparison.CurrentCultureIgnoreCase) ||
                    String.Equals(certificate.GetCertHashString(),
                     EvteToSHA1CertificateThumbprint,
                     StringComparison.CurrentCultureIgnoreCase))
                  {
                     continue;
                  }
                  return CertificateStatus.Untrusted;
               }

               return CertificateStatus.Invalid;
            }
         }

         return CertificateStatus.Trusted;
      }
   }
}

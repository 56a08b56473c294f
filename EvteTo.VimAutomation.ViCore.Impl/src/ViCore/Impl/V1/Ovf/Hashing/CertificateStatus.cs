namespace EvteTo.VimAutomation.ViCore.Impl.V1.Ovf.Hashing
{
   /// <summary>
   /// Result of checking the certificate that signs an OVF package.
   /// </summary>
   public enum CertificateStatus
   {
      Invalid,
      Untrusted,
      Trusted,
      CertificateTrusted = Trusted
   }
}

using EvteTo.VimAutomation.ViCore.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Interop.V1.Certificate
{
   /// <summary>
   /// Asks whether a server certificate that failed validation is accepted; true accepts it.
   /// </summary>
   public delegate bool InvalidCertificatePromptCallback(BadCertificateAction badCertificateAction,
      IServerCertificateValidationManager certificateValidator);
}

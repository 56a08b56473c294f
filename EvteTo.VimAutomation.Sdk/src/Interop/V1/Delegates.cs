using System.Security;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Asks for the credentials of a connection; user may come in filled.
   /// </summary>
   public delegate void CredentialPromptCallback(string caption, ref string user, out SecureString password);
}

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Receives each item of a paged server result as soon as it arrives.
   /// </summary>
   public delegate void EventDataAvailableCallback(object data);

   /// <summary>
   /// A question about an invalid server certificate that the cmdlet thread shows to the user.
   /// </summary>
   public interface IInvalidCertificateUiEventRequest
   {
      string Warning { get; }

      bool PromptInvalidCertificateAction { get; }
   }
}

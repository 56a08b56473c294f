using System.Security;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// Asks for the credentials of a connection; user may come in filled.
   /// </summary>
   public delegate void CredentialPromptCallback(string caption, ref string user, out SecureString password);
}

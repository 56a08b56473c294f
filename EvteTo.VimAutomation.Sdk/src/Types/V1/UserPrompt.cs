using System.Security;
using System.Threading;

namespace EvteTo.VimAutomation.Sdk.Types.V1
{
   /// <summary>
   /// A cmdlet that can ask the user for credentials on behalf of its workers.
   /// </summary>
   public interface UserPrompt
   {
      void PromptForCredential(string connectionId, string credentialType, ref string userName, ref SecureString password);
   }

   /// <summary>
   /// Posted by a worker (to its output) when it needs credentials: the cmdlet prompts on its own
   /// thread, fills in User and Password and signals PromptCompleted.
   /// </summary>
   public class CredentialPromptRequest
   {
      private readonly string _connectionId;
      private readonly string _credentialType;
      private readonly ManualResetEvent _promptCompleted = new ManualResetEvent(false);

      public CredentialPromptRequest(string connectionId, string credentialType)
      {
         _connectionId = connectionId;
         _credentialType = credentialType;
      }

      public string ConnectionId
      {
         get { return _connectionId; }
      }

      public string CredentialType
      {
         get { return _credentialType; }
      }

      public string User { get; set; }

      public SecureString Password { get; set; }

      public ManualResetEvent PromptCompleted
      {
         get { return _promptCompleted; }
      }
   }
}

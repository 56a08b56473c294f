using System.Net.Security;
using EvteTo.VimAutomation.Cloud.Interop.V1;
using EvteTo.VimAutomation.Cloud.Interop.V1.Service;
using EvteTo.VimAutomation.Sdk.Interop.V1.ComponentManagement;

namespace EvteTo.VimAutomation.Cloud.Interop.Service.V1
{
   /// <summary>
   /// The cloud component's service ("CICoreService"): the clients of all cloud connections.
   /// </summary>
   public interface CICoreServiceInterop : ComponentServiceInterop
   {
      ClientManager ClientManager { get; }

      NullValues NullValues { get; }
   }

   /// <summary>
   /// Opens cloud server connections and keeps one client per connection id.
   /// </summary>
   public interface ClientManager
   {
      /// <summary>The client registered for the connection id; null when none is.</summary>
      CIClient GetClientByConnectionId(string connectionId);

      string GetClientConnectionId(string serverUrl, int port, string organization, string username);

      CIServerInterop ConnectCloudServer(string serverUrl, string protocol, int port, string organization,
         string username, string password, RemoteCertificateValidationCallback certificateValidationCallback);

      CIServerInterop ConnectCloudServer(string serverUrl, string protocol, int port, string sessionId,
         RemoteCertificateValidationCallback certificateValidationCallback);
   }
}

using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.Sdk.Interop.V1
{
   /// <summary>
   /// The open connections of the process, by their Id (the connection's distinguished name).
   /// </summary>
   public class ConnectionCoreService
   {
      private readonly List<VIConnection> _connections = new List<VIConnection>();
      private ConnectionCoreServiceProvider _connectionProvider;

      public ConnectionCoreServiceProvider ConnectionProvider
      {
         get { return _connectionProvider; }
      }

      public void SetConnectionProvider(ConnectionCoreServiceProvider provider)
      {
         _connectionProvider = provider;
      }

      /// <summary>
      /// A copy of the registered connections, oldest first.
      /// </summary>
      public List<VIConnection> ConnectionList
      {
         get
         {
            lock (_connections)
            {
               return new List<VIConnection>(_connections);
            }
         }
      }

      /// <summary>
      /// Registers the connection; one registered before under the same Id is replaced.
      /// </summary>
      public void RegisterConnection(VIConnection connection)
      {
         lock (_connections)
         {
            _connections.RemoveAll(c => c.Id == connection.Id);
            _connections.Add(connection);
         }
      }

      public void UnregisterConnection(string connectionId)
      {
         lock (_connections)
         {
            _connections.RemoveAll(c => c.Id == connectionId);
         }
      }

      /// <summary>
      /// The registered connection with the Id; null when none.
      /// </summary>
      public VIConnection GetConnection(string connectionId)
      {
         lock (_connections)
         {
            return _connections.Find(c => c.Id == connectionId);
         }
      }
   }
}

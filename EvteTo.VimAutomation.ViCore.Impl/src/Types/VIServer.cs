namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// RefCount tracks how many connections share this session object.
   /// </summary>
   public interface VIServer : VIObject
   {
      /// <summary>
      /// Port the connection was made on.
      /// </summary>
      int Port { get; }

      string User { get; }
      string SessionId { get; }
      bool IsConnected { get; }

      // Information about the virtual infrastructure management server (VIServer)
      string Version { get; }
      string Build { get; }      
      string ProductLine { get; }

      /// <summary>
      /// Number of holders of this connection.
      /// </summary>
      int RefCount { get; }
   }
}

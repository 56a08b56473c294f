using System;
using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Representation of a connection between the PowerCLI client and a EvteTo server.
   /// </summary>
   public interface VIServer : VIConnection, VIObject, ExtensionData
   {
      /// <summary>
      /// Gets the port used for the connection.
      /// </summary>
      int Port { get; }

      /// <summary>
      /// Gets the session id for the connection.
      /// </summary>
      string SessionId { get; }

      /// <summary>
      /// The vSphere Server version.
      /// </summary>
      string Version { get; }

      /// <summary>
      /// The vSphere Server build.
      /// </summary>
      string Build { get; }
      
      /// <summary>
      /// The product line.
      /// </summary>
      string ProductLine { get; }

      /// <summary>
      /// The instance UUID of the vCenter Server.
      /// </summary>
      string InstanceUuid { get; }

      /// <summary>
      /// Counts references to this connection.
      /// </summary>
      int RefCount { get; }
   }
}

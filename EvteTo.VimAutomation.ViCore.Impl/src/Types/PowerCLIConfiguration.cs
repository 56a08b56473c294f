using EvteTo.VimAutomation.ViCore.Types.V1;
namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Null members mean the default behavior applies.
   /// </summary>
   public interface PowerCLIConfiguration
   {
      // The user-defined policy for using proxy. If not set, default proxy policy will be used.
      ProxyPolicy? ProxyPolicy { get; }

      // Defines what the mode will be of the PowerCLI connection - set to multiple servers or single server.
      DefaultVIServerMode? DefaultVIServerMode { get; }
   }
}

/*
 * Device connection flags, each a nullable bool that may hold no value.
 */
namespace EvteTo.VimAutomation.Types
{
   public interface ConnectInfo
   {
      bool? AllowGuestControl { get; }

      bool? Connected { get; }

      bool? StartConnected { get; }
   }
}

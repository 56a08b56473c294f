/*
 * Default firewall policy of a host: whether incoming and outgoing traffic is enabled.
 */
namespace EvteTo.VimAutomation.Types.Host
{
   public interface VMHostFirewallDefaultPolicy : VIObjectCore
   {
      string VMHostId { get; }

      bool IncomingEnabled { get; }

      bool OutgoingEnabled { get; }
   }
}

/*
 * Default firewall policy of one host, reduced to two flags for incoming and outgoing traffic plus
 * the host identifier.
 */
namespace EvteTo.VimAutomation.Client20.Host
{
   using System.ComponentModel;

   public interface VMHostFirewallDefaultPolicyImpl : EvteTo.VimAutomation.Types.Host.VMHostFirewallDefaultPolicy
   {
      [Description("Identifier of the VMHost.")]
      string VMHostId { get; }

      [Description("Value specifying whether incoming traffic is enabled or not.")]
      bool IncomingEnabled { get; }

      [Description("Value specifying whether outgoing traffic is enabled or not.")]
      bool OutgoingEnabled { get; }
   }
}

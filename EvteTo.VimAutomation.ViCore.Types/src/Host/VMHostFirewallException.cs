using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    /// <summary>
    /// An exception to the default firewall policy for an ESXi host.
    /// </summary>
    public interface VMHostFirewallException :  VIObjectCore, ExtensionData
    {
        /// <summary>
        /// The id of the VMHost on which the <see cref="VMHostFirewallException"/> object is associated.
        /// </summary>
        string VMHostId { get; }

        /// <summary>
        /// The VMHost on which the <see cref="VMHostFirewallException"/> object is associated.
        /// </summary>
        VMHost VMHost { get; }

        /// <summary>
        /// The name of the firewall rule set.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Whether the rule set is enabled.
        /// </summary>
        bool Enabled { get; }
        
        /// <summary>
        /// The incoming ports for the rule set.
        /// </summary>
        string IncomingPorts { get; }

        /// <summary>
        /// The outgoing ports for the rule set.
        /// </summary>
        string OutgoingPorts { get; }

        /// <summary>
        /// The protocols for the rule set (Tcp, Udp, Unknown).
        /// </summary>
        string Protocols { get; }

        /// <summary>
        /// Whether the rule set has a running service.
        /// </summary>
        bool? ServiceRunning { get; }
    }
}

using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    /// <summary>
    /// The default firewall policies for an ESXi host.
    /// </summary>
    public interface VMHostFirewallDefaultPolicy : VIObjectCore, ExtensionData
    {
        /// <summary>
        /// The id of the VMHost on which the <see cref="VMHostFirewallDefaultPolicy"/> object is associated.
        /// </summary>
        string VMHostId { get; }

        /// <summary>
        /// The VMHost on which the <see cref="VMHostFirewallDefaultPolicy"/> object is associated.
        /// </summary>
        VMHost VMHost { get; }

        /// <summary>
        /// Specifies whether the default policy for the incoming traffic is enabled or disabled.
        /// </summary>
        bool IncomingEnabled { get; }

        /// <summary>
        /// Specifies whether the default policy for the outgoing traffic is enabled or disabled.
        /// </summary>
        bool OutgoingEnabled { get; }
    }
}

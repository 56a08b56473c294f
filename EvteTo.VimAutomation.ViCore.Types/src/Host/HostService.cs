using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host
{
    /// <summary>
    /// Service that is supplied by an ESX host
    /// </summary>
    public interface HostService : VIObjectCore, ExtensionData
    {
        /// <summary>
        /// Identifier of the type of service
        /// </summary>
        string Key { get; }

        /// <summary>
        /// The display label for the service
        /// </summary>
        string Label { get; }

        /// <summary>
        /// The policy governing the service
        /// </summary>
        string Policy { get; }

        /// <summary>
        /// Indicates whether the service is required by ESX host
        /// </summary>
        bool Required { get; }

        /// <summary>
        /// Indicates whether the service is running
        /// </summary>
        bool Running { get; }

        /// <summary>
        /// Indicates whether the service can be uninstalled
        /// </summary>
        bool Uninstallable { get; }

        /// <summary>
        /// A set of firewall rule identifiers
        /// </summary>
        string[] Ruleset { get; }

        /// <summary>
        /// The ID of the host that owns/provides the service
        /// </summary>
        string VMHostId { get; }

        /// <summary>
        /// The host that owns/provides the service
        /// </summary>
        VMHost VMHost { get; }
    }
}

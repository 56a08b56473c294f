using EvteTo.VimAutomation.Sdk.Types.V1;
using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Networking
{
    /// <summary>
    /// Port binding modes for a distributed port group.
    /// </summary>
    public enum DistributedPortGroupPortBinding
    {
        Static,
        Dynamic,
        Ephemeral
    }

    /// <summary>
    /// A port group on a distributed switch, scoped to a datacenter.
    /// </summary>
    public interface DistributedPortGroup : VirtualPortGroupBase, VIObject
    {
        string Notes { get; }

        Datacenter Datacenter { get;}

        /// <summary>
        /// The port binding type for the distributed port group.
        /// </summary>
        DistributedPortGroupPortBinding PortBinding { get; }

        /// <summary>
        /// The max number of ports that the distributed port group can have at the same time.
        /// </summary>
        int NumPorts { get; }
    }
}

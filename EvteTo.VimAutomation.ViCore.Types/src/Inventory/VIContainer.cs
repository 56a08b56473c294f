using EvteTo.VimAutomation.Sdk.Types.V1;

namespace EvteTo.VimAutomation.ViCore.Types.V1.Inventory
{
    /// <summary>
    /// An inventory object that can hold other inventory objects (folder, datacenter, cluster,
    /// host, resource pool, vApp).
    /// </summary>
    public interface VIContainer : VIObject
    {
    }
}

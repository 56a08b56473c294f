/*
 * Topology entry carrying its server, a topology string and a uid.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxTop
{
    public interface TopologyInfo
    {
        VIServer Server { get; }
        string Topology { get;}
        string Uid {get;}
    }
}

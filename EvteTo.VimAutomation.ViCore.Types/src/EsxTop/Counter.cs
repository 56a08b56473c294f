/*
 * Counter definition tied to a server, with name, uid and field descriptions.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxTop
{
    public interface Counter
    {
        VIServer Server { get; }
        string Name { get; }
        string Uid { get; }
        CounterInfoField[] Fields { get; }
    }
}

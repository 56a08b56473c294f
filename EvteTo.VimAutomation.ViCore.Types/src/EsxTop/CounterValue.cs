/*
 * Counter value carrying its server and the counter as a string.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxTop
{
    public interface CounterValue
    {
        VIServer Server { get; }
        string Counter { get; }
    }
}

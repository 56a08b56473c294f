/*
 * Describes one counter field by its name and type string.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxTop
{
    public interface CounterInfoField
    {
        string Name{get;}
        string Type {get;}
    }
}

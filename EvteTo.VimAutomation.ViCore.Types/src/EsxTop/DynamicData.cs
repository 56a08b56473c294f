namespace EvteTo.VimAutomation.ViCore.Types.V1.EsxTop
{
    /// <summary>
    /// A data object of esxtop whose properties are attached when it is output.
    /// </summary>
    public interface DynamicData
    {
    }
}

namespace EvteTo.VimAutomation.ViCore.Types.V1.Host.Profile
{
    /// <summary>
    /// Represents the type of host profile input.
    /// </summary>
    public enum VMHostProfileInputType
    {
        /// <summary>
        /// Input is required.
        /// </summary>
        Required,

        /// <summary>
        /// Input is not applicable.
        /// </summary>
        Inapplicable
    }
}

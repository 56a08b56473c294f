namespace EvteTo.VimAutomation.ViCore.Types.V1
{
   /// <summary>
   /// Represents a description with a label and a summary.
   /// </summary>
   public interface Description
   {
      /// <summary>
      /// Gets the label of the description.
      /// </summary>
      string Label { get; }

      /// <summary>
      /// Gets the summary of the description.
      /// </summary>
      string Summary { get; }
   }
}

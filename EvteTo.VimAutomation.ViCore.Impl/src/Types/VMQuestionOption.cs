namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Represents an option of a virtual machine's question
   /// </summary>
   public interface VMQuestionOption
   {
      /// <summary>
      /// The identifier of the question
      /// </summary>
      string QuestionId { get; }

      /// <summary>
      /// The identifier of the option
      /// </summary>
      string OptionId { get; }

      /// <summary>
      /// The title of the option
      /// </summary>
      string Label { get; }

      /// <summary>
      /// Longer display name for this option
      /// </summary>
      string Summary { get; }
   }
}

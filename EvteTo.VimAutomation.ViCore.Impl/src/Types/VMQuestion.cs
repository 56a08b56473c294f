namespace EvteTo.VimAutomation.Types
{
   /// <summary>
   /// Pending question that blocks a VM until answered; DefaultOption is one of Options.
   /// </summary>
   public interface VMQuestion : VIObjectCore
   {
      /// <summary>
      /// Virtual machine identifier.
      /// </summary>
      string VMId { get; }
      
      /// <summary>
      /// Identifier of the question.
      /// </summary>
      string QuestionId { get; }

      /// <summary>
      /// Text providing the information about the question.
      /// </summary>
      string Text { get; }

      /// <summary>
      /// Options available for the answer of the question.
      /// </summary>
      ViCore.Types.V1.VM.VMQuestionOption[] Options { get; }

      /// <summary>
      /// Identifier of the default option.
      /// </summary>
      ViCore.Types.V1.VM.VMQuestionOption DefaultOption { get; }
   }
}

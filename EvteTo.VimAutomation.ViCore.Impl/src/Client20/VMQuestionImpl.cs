/*
 * A question raised on a VM, with its text and answer options; each option links back to its
 * question through QuestionId.
 */
namespace EvteTo.VimAutomation.Client20
{
   using EvteTo.VimAutomation.ViCore.Types.V1.VM;

   public interface VMQuestionImpl : EvteTo.VimAutomation.Types.VMQuestion, EvteTo.VimAutomation.Types.VIObjectCore
   {
      string VMId { get; }
      string QuestionId { get; }
      string Text { get; }
      VMQuestionOption[] Options { get; }
      /// <summary>
      /// DefaultOption has the same type as the entries in Options.
      /// </summary>
      VMQuestionOption DefaultOption { get; }
   }

   #region VMQuestionOptionImpl

   public interface VMQuestionOptionImpl : EvteTo.VimAutomation.Types.VMQuestionOption 
   {
      string QuestionId { get; }
      string OptionId { get; }
      string Label { get; }
      string Summary { get; }
   }
   #endregion
}

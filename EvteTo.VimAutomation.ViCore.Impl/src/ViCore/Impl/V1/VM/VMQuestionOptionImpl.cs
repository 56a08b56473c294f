/*
 * Holds one answer choice of a VM question: its question id, option id, label and summary, plus a
 * reference to the question that owns it. All values are set once by the constructor, and the
 * label doubles as the display string.
 */
using EvteTo.VimAutomation.ViCore.Interop.V1.VM;
using EvteTo.VimAutomation.ViCore.Types.V1.VM;

namespace EvteTo.VimAutomation.ViCore.Impl.V1.VM
{
   using Types.V1.Inventory;

   /// <summary>
   /// Implementation of EvteTo.VimAutomation.ViCore.Types.V1.VM.VMQuestionOption.
   /// </summary>
   public class VMQuestionOptionImpl : VMQuestionOptionInterop, Client20.VMQuestionOptionImpl
   {
      #region Fields
      private readonly string _questionId;
      private readonly string _optionId;
      private readonly string _label;
      private readonly string _summary;
      /// <summary>
      /// The owning question, which VMQuestionImpl passes as itself while it builds its option
      /// list.
      /// </summary>
      private readonly VMQuestion _question;
      #endregion

      internal VMQuestionOptionImpl(VMQuestion question, string questionId, string optionId, string label, string summary)
      {
         _question = question;
         // Keeps the question id alongside the question reference, so the id can be read without
         // going through the question object.
         _questionId = questionId;
         // VMQuestionImpl fills this with the server's choice key.
         _optionId = optionId;
         _label = label;
         _summary = summary;
      }

      public string QuestionId
      {
         get { return _questionId; }
      }

      public VMQuestion Question
      {
         get { return _question; }
      }

      public string OptionId
      {
         get { return _optionId; }
      }

      public string Label
      {
         get { return _label; }
      }

      public string Summary
      {
         get { return _summary; }
      }

      /// <summary>
      /// The label is what gets displayed for an option.
      /// </summary>
      public override string ToString()
      {
         return Label;
      }
   }
}

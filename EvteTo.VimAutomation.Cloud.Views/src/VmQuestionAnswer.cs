/*
 * Holds the answer to a pending virtual machine question: the question id and the id of the chosen
 * answer. It converts to and from VmQuestionAnswerType; unlike the Resource views it has no href
 * constructor and no UpdateViewData.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// The answer to a pending virtual machine question: the question id and the chosen answer.
   /// </summary>
   public class VmQuestionAnswer : SchemaConvertable
   {
      /// <summary>
      /// Copied as is; 0 both when the schema object says 0 and when the view was created without
      /// data.
      /// </summary>
      private int _choiceId;
      private string _questionId;

      internal VmQuestionAnswer(EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerType)schemaObjectData;
         _choiceId = schemaObject.ChoiceId;
         _questionId = schemaObject.QuestionId;
         AfterUpdateFromServer();
      }

      public VmQuestionAnswer()
      {
      }

      public int ChoiceId
      {
         get { return _choiceId; }
         set { _choiceId = value; }
      }

      public string QuestionId
      {
         get { return _questionId; }
         set { _questionId = value; }
      }

      /// <summary>
      /// Only ChoiceId and QuestionId are written; no type, href, links or extensions are set on
      /// the new schema object.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerType();
         schemaObject.ChoiceId = this.ChoiceId;
         schemaObject.QuestionId = this.QuestionId;
         return schemaObject;
      }
   }
}

/*
 * Holds a question a virtual machine is waiting on, with its id and answer choices, as a cloud
 * view over VmPendingQuestionType. Data from the internal constructor or from UpdateViewData's GET
 * of the href runs through PopulateFromSchemaObject. That method copies the question text and id,
 * converts each choice to a VmQuestionAnswerChoice and calls AfterUpdateFromServer last.
 * GetSchemaObject builds a new schema object from the base fields, the two strings and the
 * converted choices.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// A question a virtual machine waits to have answered, with its answer choices.
   /// </summary>
   public class VmPendingQuestion : Resource
   {
      /// <summary>
      /// Question text as the server sent it; may be null.
      /// </summary>
      private string _question;
      /// <summary>
      /// Id of the question; a VmQuestionAnswer carries the same id to say which question it
      /// answers.
      /// </summary>
      private string _questionId;
      /// <summary>
      /// Choices in server order; null until a schema object with choices is read.
      /// </summary>
      private VmQuestionAnswerChoice[] _choices;

      internal VmPendingQuestion(EvteTo.VimAutomation.Cloud.Schema.VmPendingQuestionType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Base fields first, then this class's fields, then AfterUpdateFromServer, so the hook sees
      /// only new data.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VmPendingQuestionType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VmPendingQuestionType)schemaObjectData;
         // Both strings are always overwritten, so a missing value in the response clears the
         // earlier one.
         _question = schemaObject.Question;
         _questionId = schemaObject.QuestionId;
         // Unlike the strings, the choices array is replaced only when the response has one;
         // otherwise the earlier array stays.
         if (schemaObject.Choices != null)
         {
            _choices = new VmQuestionAnswerChoice[schemaObject.Choices.Length];
            for (int i = 0; i < schemaObject.Choices.Length; i++)
            {
               _choices[i] = SchemaConvertable.ConvertFromSchemaObject<VmQuestionAnswerChoice>(schemaObject.Choices[i], client);
            }
         }
         AfterUpdateFromServer();
      }

      public VmPendingQuestion(string href, CloudClient client)
         : base(href, client)
      {
      }

      public VmPendingQuestion()
      {
      }

      public string Question
      {
         get { return _question; }
         set { _question = value; }
      }

      public string QuestionId
      {
         get { return _questionId; }
         set { _questionId = value; }
      }

      public VmQuestionAnswerChoice[] Choices
      {
         get { return _choices; }
         set { _choices = value; }
      }

      /// <summary>
      /// A new schema object on each call; a null Choices array stays null in the output.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VmPendingQuestionType();
         schemaObject.type = this.Type;
         schemaObject.href = this.Href;
         schemaObject.AnyAttr = this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
            }
         }
         // The strings are written as they are, including null.
         schemaObject.Question = this.Question;
         schemaObject.QuestionId = this.QuestionId;
         if (this.Choices != null)
         {
            schemaObject.Choices = new EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerChoiceType[this.Choices.Length];
            for (int i = 0; i < this.Choices.Length; i++)
            {
               // Each choice's schema object is cast to VmQuestionAnswerChoiceType, the element
               // type of the schema array.
               schemaObject.Choices[i] = (EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerChoiceType)this.Choices[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }

      /// <summary>
      /// Replaces the data with a fresh GET of the href.
      /// </summary>
      public override void UpdateViewData()
      {
         EvteTo.VimAutomation.Cloud.Schema.VmPendingQuestionType schemaObject;
         try
         {
            // The response is read as VmPendingQuestionType from the address GetHref returns.
            schemaObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VmPendingQuestionType>(GetHref());
         }
         catch (Exception e)
         {
            // Request failures are converted with ExceptionUtil.ConvertException and rethrown, so
            // the question keeps its current data.
            throw ExceptionUtil.ConvertException(e, Client);
         }
         PopulateFromSchemaObject(schemaObject, Client);
      }
   }
}

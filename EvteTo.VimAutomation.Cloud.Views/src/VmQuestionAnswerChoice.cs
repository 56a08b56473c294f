/*
 * Wraps one answer choice of a pending question as a VCloudExtensible view. When reading a
 * VmQuestionAnswerChoiceType, only the base fields are taken, followed by the
 * AfterUpdateFromServer call. When writing, a new schema object gets only AnyAttr and the
 * converted extensions.
 */
using System;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// One of the answers a pending virtual machine question offers.
   /// </summary>
   public class VmQuestionAnswerChoice : VCloudExtensible
   {

      internal VmQuestionAnswerChoice(EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerChoiceType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// The base class fills the extensible fields; this class adds no fields of its own before
      /// AfterUpdateFromServer runs.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerChoiceType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerChoiceType)schemaObjectData;
         AfterUpdateFromServer();
      }

      public VmQuestionAnswerChoice()
      {
      }

      /// <summary>
      /// Only AnyAttr and VCloudExtension are written; a null extension array stays null.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VmQuestionAnswerChoiceType();
         schemaObject.AnyAttr = this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }
   }
}

/*
 * A reference to an organization that adds no fields to the inherited Reference. Population only
 * runs the base step and AfterUpdateFromServer. GetSchemaObject builds an
 * OrganizationReferenceType so the reference is serialized under this specific schema type.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class OrganizationReference : Reference
   {
      internal OrganizationReference(EvteTo.VimAutomation.Cloud.Schema.OrganizationReferenceType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         // The cast throws InvalidCastException if given any schema object that is not an
         // OrganizationReferenceType.
         EvteTo.VimAutomation.Cloud.Schema.OrganizationReferenceType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.OrganizationReferenceType)schemaObjectData;

         AfterUpdateFromServer();
      }

      public OrganizationReference()
      {
      }

      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.OrganizationReferenceType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.OrganizationReferenceType();
         
         #region Copy Properties
         {
            // Id, name, type, href and attributes all come from inherited members; a null
            // extension array stays null below.
            schemaObject.id = this.Id;
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = this.AnyAttr;
            // copy extension
            if (this.VCloudExtension != null)
            {
               schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
               for (int i = 0; i < this.VCloudExtension.Length; i++)
               {
                  schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
               }
            }
         }
         #endregion

         return schemaObject;
      }
   }
}

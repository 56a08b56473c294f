/*
 * Extends Reference with an optional integer status. PopulateFromSchemaObject fills the Reference
 * fields and copies status only when the schema marks it as specified. GetSchemaObject writes id,
 * status, name, type, href and extension data into a new ResourceReferenceType.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public class ResourceReference : Reference
   {

      /// <summary>
      /// Null means no status is known; any int from the schema is kept unchanged.
      /// </summary>
      private int? _status;

      internal ResourceReference(ResourceReferenceType schemaObject, CloudClient client)
	: base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         ResourceReferenceType schemaObject1 = (ResourceReferenceType)schemaObjectData;
         // When statusSpecified is false, the existing _status is kept rather than cleared, so a
         // repopulate without a status leaves an earlier value in place.
         if (schemaObject1.statusSpecified)
         {
            _status = schemaObject1.status;
         }
         AfterUpdateFromServer();
      }

      public ResourceReference()
      {
      }

      public int? Status
      {
         get
         {
            return (int?)_status;
         }
         set
         {
            _status = value;
         }
      }

      /// <summary>
      /// Writes no Link array; only the ReferenceType fields, the status and the extensibility data
      /// are carried.
      /// </summary>
      internal override object GetSchemaObject()
      {
         ResourceReferenceType result = new ResourceReferenceType();
         int i;
         ((ReferenceType)result).id = base.Id;
         // Status = 3 gives status = 3 and statusSpecified = true; a null Status sets only
         // statusSpecified = false, so the serializer omits the status value.
         if (Status.HasValue)
         {
            result.status = Status.Value;
            result.statusSpecified = true;
         }
         else
         {
            result.statusSpecified = false;
         }
         ((ReferenceType)result).name = base.Name;
         ((ReferenceType)result).type = base.Type;
         ((ReferenceType)result).href = base.Href;
         ((VCloudExtensibleType)result).AnyAttr = (System.Xml.XmlAttribute[])base.AnyAttr;
         if (VCloudExtension != null)
         {
            ((VCloudExtensibleType)result).VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
            for (i = 0; (i < VCloudExtension.Length); i = (i + 1))
            {
               ((VCloudExtensibleType)result).VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         return result;
      }
   }
}

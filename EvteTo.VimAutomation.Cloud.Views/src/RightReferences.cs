/*
 * Holds a role's list of right references and converts between the schema array of ReferenceType
 * and an array of Reference views. PopulateFromSchemaObject maps each schema element through
 * ConvertFromSchemaObject. GetSchemaObject maps each view element back through its own
 * GetSchemaObject, so both arrays keep the same length and order. There is no fetch method here;
 * Role builds this object as a nested part and serializes it.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   public class RightReferences : VCloudExtensible  {
      
      private Reference[] _rightReference;

      internal RightReferences(RightReferencesType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// When the schema array is null, the existing _rightReference is cleared, so a refresh
      /// leaves no stale list in place.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (RightReferencesType)schemaObjectData;
         _rightReference = null;
         if (schemaObject.RightReference != null) {
            // A new array sized to the schema array replaces any old one, so a refresh with fewer
            // references drops the extra entries. With three schema references, the loop fills
            // indexes 0, 1 and 2.
            _rightReference = new Reference[schemaObject.RightReference.Length];
            for (int i = 0; i < schemaObject.RightReference.Length; ++i) {
               _rightReference[i] = ConvertFromSchemaObject<Reference>(schemaObject.RightReference[i], client);
            }
         }
         AfterUpdateFromServer();
      }


      public RightReferences(){}


      public Reference[] RightReference{
         get {
            return _rightReference;
         }
         set {
            _rightReference = value;
         }
      }

      internal override Object GetSchemaObject() {
         var schemaObject = new RightReferencesType();
         schemaObject.AnyAttr = AnyAttr;
         if (VCloudExtension != null) {
            schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
            for (int i = 0; i < VCloudExtension.Length; ++i) {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         // A null RightReference leaves the schema array null, while an empty one produces an
         // empty array, so the two cases stay distinct in the schema object.
         if (RightReference != null) {
            schemaObject.RightReference = new ReferenceType[RightReference.Length];
            for (int i = 0; i < RightReference.Length; ++i) {
               schemaObject.RightReference[i] = (ReferenceType)RightReference[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }
   }
}

/*
 * Converts a role-reference list in both directions between the schema type RoleReferencesType and
 * this view, which holds Reference views. The internal constructor hands the schema object to the
 * base, then fills the list through PopulateFromSchemaObject. That method converts each element
 * with ConvertFromSchemaObject and then calls AfterUpdateFromServer. GetSchemaObject works the
 * other way, building a new schema object from AnyAttr, the extensions and the references.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;
using Spring.Http;
namespace EvteTo.VimAutomation.Cloud.Views {
   /// <summary>
   /// Holds the list of role references.
   /// </summary>
   public class RoleReferences : VCloudExtensible  {
      
      private Reference[] _roleReference;

      internal RoleReferences(RoleReferencesType schemaObject, CloudClient client)
         :base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// A null schema array clears the previous _roleReference.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         var schemaObject = (RoleReferencesType)schemaObjectData;
         _roleReference = null;
         if (schemaObject.RoleReference != null) {
            _roleReference = new Reference[schemaObject.RoleReference.Length];
            for (int i = 0; i < schemaObject.RoleReference.Length; ++i) {
               // Order is kept: schema element i becomes view element i.
               _roleReference[i] = ConvertFromSchemaObject<Reference>(schemaObject.RoleReference[i], client);
            }
         }
         // Runs only after both the base fields and the rebuilt list are in place.
         AfterUpdateFromServer();
      }


      public RoleReferences(){}


      public Reference[] RoleReference{
         get {
            return _roleReference;
         }
         set {
            // Stores the caller's array itself, not a copy, so later edits to that array show up
            // here.
            _roleReference = value;
         }
      }

      /// <summary>
      /// Each Reference is converted on its own; a null element in RoleReference would throw here.
      /// </summary>
      internal override Object GetSchemaObject() {
         var schemaObject = new RoleReferencesType();
         schemaObject.AnyAttr = AnyAttr;
         if (VCloudExtension != null) {
            schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
            for (int i = 0; i < VCloudExtension.Length; ++i) {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
            }
         }
         // A null list stays null, while an empty list gives a zero-length ReferenceType array.
         if (RoleReference != null) {
            schemaObject.RoleReference = new ReferenceType[RoleReference.Length];
            for (int i = 0; i < RoleReference.Length; ++i) {
               schemaObject.RoleReference[i] = (ReferenceType)RoleReference[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }
   }
}

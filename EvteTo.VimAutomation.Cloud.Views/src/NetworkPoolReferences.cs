/*
 * Converts a list of network pool references between the schema type and view objects in both
 * directions. The schema-object constructor hands the object and client to the base and then to
 * PopulateFromSchemaObject, which fills base fields, rebuilds the reference array and then calls
 * AfterUpdateFromServer. GetSchemaObject goes the other way, building a fresh schema object from
 * the view's extension attributes, extensions and references.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// View of a list of network pool references.
   /// </summary>
   public class NetworkPoolReferences : VCloudExtensible
   {
      internal NetworkPoolReferences(EvteTo.VimAutomation.Cloud.Schema.NetworkPoolReferencesType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         // The cast throws InvalidCastException if a caller passes any schema type other than
         // NetworkPoolReferencesType.
         EvteTo.VimAutomation.Cloud.Schema.NetworkPoolReferencesType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NetworkPoolReferencesType)schemaObjectData;
         #region Convert Properties
         {
            // A null schema list clears the field; an empty list gives an empty array.
            this._networkPoolReference = null;
            if (schemaObject.NetworkPoolReference != null)
            {
               this._networkPoolReference = new Reference[schemaObject.NetworkPoolReference.Length];
               for (int i = 0; i < schemaObject.NetworkPoolReference.Length; i++)
               {
                  // The same client is passed to every element, and index i of the view array
                  // matches index i of the schema list; three schema references give a
                  // three-element array.
                  this._networkPoolReference[i] = ConvertFromSchemaObject<Reference>(schemaObject.NetworkPoolReference[i], client);
               }
            }
         }
         #endregion

         // Runs only after the reference array is rebuilt, so anything it triggers sees the new
         // values.
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Leaves the reference array null until it is set or populated.
      /// </summary>
      public NetworkPoolReferences()
      {
      }
#region properties
      private Reference[] _networkPoolReference;
      public Reference[] NetworkPoolReference
      {
         get { return _networkPoolReference; }
         set
         {
            _networkPoolReference = value;
         }
      }
#endregion
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.NetworkPoolReferencesType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NetworkPoolReferencesType();
         
         #region Copy Properties
         {
            // AnyAttr and VCloudExtension belong to the base view; they are copied here so the
            // outgoing object carries them together with the references.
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
            // Each reference is converted on its own, so the array order is kept.
            if (this.NetworkPoolReference != null)
            {
               schemaObject.NetworkPoolReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.NetworkPoolReference.Length];
               for (int i = 0; i < this.NetworkPoolReference.Length; i++)
               {
                  // A null element in the view array throws NullReferenceException here, because
                  // GetSchemaObject is called on each entry.
                  schemaObject.NetworkPoolReference[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.NetworkPoolReference[i].GetSchemaObject();
               }
            }
         }
         #endregion

         return schemaObject;
      }
   }
}

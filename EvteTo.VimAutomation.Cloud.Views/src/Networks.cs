/*
 * Converts a list of network references between the schema type and view objects in both
 * directions. The schema-object constructor passes the object and client to the base and then to
 * PopulateFromSchemaObject, which fills base fields, then the network array, then calls
 * AfterUpdateFromServer. GetSchemaObject builds a new schema object from the view's extension
 * attributes, extensions and network references.
 */
using System;

using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// View of a list of network references.
   /// </summary>
   public class Networks : VCloudExtensible
   {
      internal Networks(EvteTo.VimAutomation.Cloud.Schema.NetworksType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         // Any schema object other than NetworksType makes this cast throw InvalidCastException.
         EvteTo.VimAutomation.Cloud.Schema.NetworksType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.NetworksType)schemaObjectData;
         #region Convert Properties
         {
            // A null schema list clears the field; an empty list gives an empty array.
            this._network = null;
            if (schemaObject.Network != null)
            {
               this._network = new Reference[schemaObject.Network.Length];
               for (int i = 0; i < schemaObject.Network.Length; i++)
               {
                  // Each schema reference becomes a Reference view built with the same client,
                  // keeping positions; two schema entries give a two-element array.
                  this._network[i] = ConvertFromSchemaObject<Reference>(schemaObject.Network[i], client);
               }
            }
         }
         #endregion

         // Called last, once the network array holds the new references.
         AfterUpdateFromServer();
      }

      /// <summary>
      /// The network array stays null until assigned or populated.
      /// </summary>
      public Networks()
      {
      }
#region properties
      private Reference[] _network;
      public Reference[] Network
      {
         get { return _network; }
         set
         {
            _network = value;
         }
      }
#endregion
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.NetworksType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.NetworksType();
         
         #region Copy Properties
         {
            schemaObject.AnyAttr = this.AnyAttr;
            // copy extension
            if (this.VCloudExtension != null)
            {
               // Extensions are converted element by element into a new array of the same length.
               schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
               for (int i = 0; i < this.VCloudExtension.Length; i++)
               {
                  schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
               }
            }
            // Null stays null in the schema object, so the element is left out when sent.
            if (this.Network != null)
            {
               schemaObject.Network = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.Network.Length];
               for (int i = 0; i < this.Network.Length; i++)
               {
                  // Each entry supplies its own schema object; a null entry in Network throws
                  // NullReferenceException here.
                  schemaObject.Network[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.Network[i].GetSchemaObject();
               }
            }
         }
         #endregion

         return schemaObject;
      }
   }
}

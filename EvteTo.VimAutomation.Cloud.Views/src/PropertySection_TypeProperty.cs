using System;
using System.Xml;
using System.Runtime.CompilerServices;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Represents a property of a virtual appliance.
   /// </summary>
   public class PropertySection_TypeProperty : SchemaConvertable
   {
      /// <summary>
      /// The key and value are kept as plain strings; AnyAttr holds any extra XML attributes so
      /// they can be written back.
      /// </summary>
      private string _key;
      private string _value;
      private XmlAttributeCollection _anyAttr;
      
      
      /// <summary>
      /// Constructor for the PropertySection_TypeProperty class.  Meant for internal use only.
      /// </summary>
      /// <param name="schemaObject">Schema object to base this object on.</param>
      /// <param name="Client">Client object used to request the server.</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal PropertySection_TypeProperty(EvteTo.VimAutomation.Cloud.Schema.PropertySection_TypeProperty schemaObject, CloudClient client)
         : base((object)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
      {
         // The populate step fills all three fields from the schema object.
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// View representing the attributes of the vCloud object
      /// </summary>
      /// <param name="schemaObjectData">This is the schema XML data</param>
      /// <param name="client">This is the client object that communicates with vCloud to execute operations</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // The cast throws if the data is a different schema type.
         EvteTo.VimAutomation.Cloud.Schema.PropertySection_TypeProperty schemaObject = (EvteTo.VimAutomation.Cloud.Schema.PropertySection_TypeProperty)schemaObjectData;
         //Key
         this._key = schemaObject.key;
         //Value
         this._value = schemaObject.value;
         //AnyAttr
         this._anyAttr = (XmlAttributeCollection)schemaObject.AnyAttr;
         // Runs once the key, the value and the attributes are all set.
         this.AfterUpdateFromServer();
         return;
      }


      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public PropertySection_TypeProperty()
      {
         return;
      }

      /// <summary>
      /// The property identifier.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string Key
      {
         set
         {
            this._key = value;
            return;
         }
         get
         {
            return this._key;
         }
      }

      /// <summary>
      /// Property's value in this virtual appliance.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string Value
      {
         set
         {
            this._value = value;
            return;
         }
         get
         {
            return this._value;
         }
      }

      /// <summary>
      /// Extra XML attributes that have no typed property; GetSchemaObject copies them into a new
      /// array.
      /// </summary>
      public XmlAttributeCollection AnyAttr
      {
         set
         {
            this._anyAttr = value;
            return;
         }
         get
         {
            return this._anyAttr;
         }
      }

      /// <summary>
      /// A null AnyAttr gives a null array, so no attributes are written.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.PropertySection_TypeProperty schemaObject = new EvteTo.VimAutomation.Cloud.Schema.PropertySection_TypeProperty();
         //Value
         schemaObject.value = this.Value;
         //AnyAttr
         schemaObject.AnyAttr = (this.AnyAttr == null) ? null : System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<System.Xml.XmlAttribute>(this.AnyAttr));
         //Key
         schemaObject.key = this.Key;
         return schemaObject;
      }
   }
}

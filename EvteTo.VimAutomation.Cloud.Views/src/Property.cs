using System;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Represents a key and value pair.
   /// </summary>
   public class Property : SchemaConvertable
   {
      /// <summary>
      /// Both values are plain strings with no checks; a null key or value is sent as it is.
      /// </summary>
      private string _key;
      private string _value;


      /// <summary>
      /// Constructor for the Property class.  Meant for internal use only.
      /// </summary>
      /// <param name="schemaObject">Schema object to base this object on.</param>
      /// <param name="client">Client object used to request the server.</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal Property(EvteTo.VimAutomation.Cloud.Schema.PropertyType schemaObject, CloudClient client)
         : base((object)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
      {
         // The base constructor stores the schema object and the client; the populate step copies
         // the key and the value.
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
         // The base step runs before the cast to PropertyType.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.PropertyType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.PropertyType)schemaObjectData;
         //Key
         this._key = schemaObject.key;
         //Value
         this.Value = schemaObject.Value;
         // Runs once both the key and the value are set.
         this.AfterUpdateFromServer();
         return;
      }


      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public Property()
      {
         return;
      }

      /// <summary>
      /// The key of the property.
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
      /// The value of the property.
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
      /// Builds a new schema object that holds only the key and the value.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.PropertyType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.PropertyType();
         //Key
         schemaObject.key = this.Key;
         //Value
         schemaObject.Value = this.Value;
         return schemaObject;
      }
   }
}

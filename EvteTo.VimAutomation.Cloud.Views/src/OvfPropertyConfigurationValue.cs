/*
 * Carries one PropertyConfigurationValue_Type between the schema and view layers.
 * PopulateFromSchemaObject lets the base class read the object, then copies value, configuration
 * and the extra XML members. GetSchemaObject builds a new schema object from the current
 * properties.
 */
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// A value of a product property for one deployment configuration (an empty configuration means
   /// every configuration).
   /// </summary>
   public class OvfPropertyConfigurationValue : SchemaConvertable
   {
      private string _value;
      private string _configuration;
      private XmlElement[] _any;
      private XmlAttributeCollection _anyAttr;

      internal OvfPropertyConfigurationValue(EvteTo.VimAutomation.Cloud.Schema.PropertyConfigurationValue_Type schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         this.PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.PropertyConfigurationValue_Type schemaObject = (EvteTo.VimAutomation.Cloud.Schema.PropertyConfigurationValue_Type)schemaObjectData;
         // Strings are copied as they are, null included; nothing here checks that the
         // configuration names a known deployment configuration.
         this._value = schemaObject.value;
         this._configuration = schemaObject.configuration;
         // Any and AnyAttr are shared with the schema object, so a change made through either side
         // is seen by the other.
         this._any = schemaObject.Any;
         this._anyAttr = schemaObject.AnyAttr;
         this.AfterUpdateFromServer();
      }

      public OvfPropertyConfigurationValue()
      {
      }

      public string Value
      {
         get { return _value; }
         set { _value = value; }
      }

      public string Configuration
      {
         get { return _configuration; }
         set { _configuration = value; }
      }

      public XmlElement[] Any
      {
         get { return _any; }
         set { _any = value; }
      }

      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }

      /// <summary>
      /// Writes only these four members and nothing from the base class, so a round trip carries
      /// exactly value, configuration, Any and AnyAttr.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.PropertyConfigurationValue_Type schemaObject = new EvteTo.VimAutomation.Cloud.Schema.PropertyConfigurationValue_Type();
         schemaObject.value = this.Value;
         schemaObject.configuration = this.Configuration;
         schemaObject.Any = this.Any;
         schemaObject.AnyAttr = this.AnyAttr;
         return schemaObject;
      }
   }
}

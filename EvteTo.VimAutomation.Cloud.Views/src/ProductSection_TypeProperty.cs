using System;

using System.Xml;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// Represents a custom property defined for a virtual appliance.
   /// </summary>
   public class ProductSection_TypeProperty : SchemaConvertable
   {
      /// <summary>
      /// Value starts as an empty string instead of null, but the populate step replaces it with
      /// whatever the server sent, null included.
      /// </summary>
      private string _key;
      private string _value = "";
      private string _type;
      private string _qualifiers;
      /// <summary>
      /// These two are plain bools, so an absent attribute reads as false and is always written
      /// back as a value.
      /// </summary>
      private bool _userConfigurable;
      private bool _password;
      private XmlAttributeCollection _anyAttr;
      private OvfMsg _label;
      private OvfMsg _description;
      /// <summary>
      /// Holds the list of possible values, which the schema names Value; this is separate from the
      /// single default value string in _value.
      /// </summary>
      private OvfPropertyConfigurationValue[] _ovfPropertyConfigurationValue;
      
      
      /// <summary>
      /// Constructor for the ProductSection_TypeProperty class.  Meant for internal use only.
      /// </summary>
      /// <param name="schemaObject">Schema object to base this object on.</param>
      /// <param name="Client">Client object used to request the server.</param>
      /// <returns>void</returns>
      /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
      /// <exception cref="System.Exception">If there is some other error</exception>
      internal ProductSection_TypeProperty(EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeProperty schemaObject, CloudClient client)
         : base((object)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
      {
         // The base constructor only keeps the schema object and the client; the populate step
         // does the conversion.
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
         EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeProperty schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeProperty)schemaObjectData;
         //Key
         this._key = schemaObject.key;
         //Type
         this._type = schemaObject.type;
         //Qualifiers
         this._qualifiers = schemaObject.qualifiers;
         //UserConfigurable
         this._userConfigurable = schemaObject.userConfigurable;
         //Value
         this._value = schemaObject.value;
         //Password
         this._password = schemaObject.password;
         //AnyAttr
         this._anyAttr = (XmlAttributeCollection)schemaObject.AnyAttr;
         //Label
         this._label = SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObject.Label, client);
         //Description
         this._description = SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObject.Description, client);
         //OvfPropertyConfigurationValue
         if (schemaObject.Value != null)
         {
            // The array has the same length and order as the server list, so each index matches
            // one entry there.
            this._ovfPropertyConfigurationValue = new OvfPropertyConfigurationValue[schemaObject.Value.Length];
            for (int i = 0; i < schemaObject.Value.Length; i++)
            {
               this._ovfPropertyConfigurationValue[i] = SchemaConvertable.ConvertFromSchemaObject<OvfPropertyConfigurationValue>(schemaObject.Value[i], client);
            }
         }
         // Runs after the label, the description and all configuration values are converted.
         this.AfterUpdateFromServer();
         return;
      }


      /// <summary>
      /// Meant for internal use only.
      /// </summary>
      public ProductSection_TypeProperty()
      {
         return;
      }

      /// <summary>
      /// The property identifier. This work is carried forward from OVF v1.x.This property is required.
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
      /// The type of the property. This attribute may be absent, implying the string type.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string Type
      {
         set
         {
            this._type = value;
            return;
         }
         get
         {
            return this._type;
         }
      }

      /// <summary>
      /// A qualifier that defines the legal values of the property. This attribute may be absent.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public string Qualifiers
      {
         set
         {
            this._qualifiers = value;
            return;
         }
         get
         {
            return this._qualifiers;
         }
      }

      /// <summary>
      /// Whether the property is user configurable or pre-defined.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public bool UserConfigurable
      {
         set
         {
            this._userConfigurable = value;
            return;
         }
         get
         {
            return this._userConfigurable;
         }
      }

      /// <summary>
      /// The default value associated with the property. For user-configurable properties this is the default value passed to the application.This property is required.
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
      /// Hints that the value for this property is a password (or otherwise cryptographically sensitive) and thus may have to be encrypted.This property is required.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public bool Password
      {
         set
         {
            this._password = value;
            return;
         }
         get
         {
            return this._password;
         }
      }

      /// <summary>
      /// This attribute is reserved for future extension.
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
      /// A label for the property. This work is carried forward from OVF v1.x.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public OvfMsg Label
      {
         set
         {
            this._label = value;
            return;
         }
         get
         {
            return this._label;
         }
      }

      /// <summary>
      /// A description of the property. This work is carried forward from OVF v1.x.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public OvfMsg Description
      {
         set
         {
            this._description = value;
            return;
         }
         get
         {
            return this._description;
         }
      }

      /// <summary>
      /// A possible value for this property. This gives the guest software a short-hand way of describing a welcome screen to the user to ask questions about particular settings. There may be zero or more possible values.
      /// </summary>
      /// <exception cref="System.Exception">If there is some other error</exception>
      public OvfPropertyConfigurationValue[] OvfPropertyConfigurationValue
      {
         set
         {
            this._ovfPropertyConfigurationValue = value;
            return;
         }
         get
         {
            return this._ovfPropertyConfigurationValue;
         }
      }

      /// <summary>
      /// Builds a new schema object from the current properties; the label, description and value
      /// list are written only when they are not null.
      /// </summary>
      internal override object GetSchemaObject()
      {
         EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeProperty schemaObject = new EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeProperty();
         //Qualifiers
         schemaObject.qualifiers = this.Qualifiers;
         //Value
         schemaObject.value = this.Value;
         //UserConfigurable
         schemaObject.userConfigurable = this.UserConfigurable;
         //Type
         schemaObject.type = this.Type;
         //Password
         schemaObject.password = this.Password;
         //AnyAttr
         schemaObject.AnyAttr = (this.AnyAttr == null) ? null : System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<System.Xml.XmlAttribute>(this.AnyAttr));
         //Key
         schemaObject.key = this.Key;
         //Label
         if (this.Label != null)
         {
            schemaObject.Label = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Label.GetSchemaObject();
         }
         //Description
         if (this.Description != null)
         {
            schemaObject.Description = (EvteTo.VimAutomation.Cloud.Schema.Msg_Type)this.Description.GetSchemaObject();
         }
         //OvfPropertyConfigurationValue
         if (this.OvfPropertyConfigurationValue != null)
         {
            // The conversion keeps the local order of the entries.
            schemaObject.Value = new EvteTo.VimAutomation.Cloud.Schema.PropertyConfigurationValue_Type[this.OvfPropertyConfigurationValue.Length];
            for (int i = 0; i < this.OvfPropertyConfigurationValue.Length; i++)
            {
               schemaObject.Value[i] = (EvteTo.VimAutomation.Cloud.Schema.PropertyConfigurationValue_Type)this.OvfPropertyConfigurationValue[i].GetSchemaObject();
            }
         }
         return schemaObject;
      }
   }
}

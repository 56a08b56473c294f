/*
 * Represents a boolean value together with a qualifier flag, converting between this view and the
 * schema qualifierBoolean type. Population reads both values from the schema object.
 * GetSchemaObject writes them back along with the extra attributes. ToString shows only the value.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QualifierBoolean class implementation
    /// </summary>
    public class QualifierBoolean : CimBoolean
    {
        private bool _qualifier;
        private bool _value;
       
        internal QualifierBoolean(Schema.qualifierBoolean schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.qualifierBoolean schemaObject = ( Schema.qualifierBoolean)(schemaObjectData);

            this._qualifier = schemaObject.qualifier;
            // Goes through the property setter rather than the field; the setter only assigns, so
            // the effect is the same.
            this.Value = schemaObject.Value;
            this.AfterUpdateFromServer();
        }

        public QualifierBoolean() : base()
        {
        }

        public bool Qualifier
        {
            get 
            { 
                return this._qualifier;
            }
            set 
            { 
                this._qualifier = value;
            }
        }
        
        public bool Value
        {
            get 
            { 
                return this._value;
            }
            set 
            { 
                this._value = value;
            }
        }
        
		 
        internal override object GetSchemaObject()
        {
             
            Schema.qualifierBoolean schemaObject = new Schema.qualifierBoolean();

            // Writes only the qualifier, the extra attributes and the value; no extension elements
            // are copied here.
            schemaObject.qualifier = this.Qualifier;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.Value = this.Value;
            return schemaObject;
        }

        public override string ToString()
        {
            // Example: Value = true gives "True", following bool.ToString.
            return Value.ToString();
        }
    }
}

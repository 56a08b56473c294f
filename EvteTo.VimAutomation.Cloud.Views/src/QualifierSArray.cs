/*
 * Extends QualifierString with its own string Value for the schema qualifierSArray type.
 * QualifierString's constructor already dispatches to this override, so creating one populates it
 * twice. Each pass sets both QualifierString's Value and the Value declared here from the same
 * schema string.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QualifierSArray class implementation
    /// </summary>
    public class QualifierSArray : QualifierString
    {
        private string _value;
       
        internal QualifierSArray(Schema.qualifierSArray schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.qualifierSArray schemaObject = ( Schema.qualifierSArray)(schemaObjectData);

            // Sets this class's Value. The base call above has already set QualifierString's Value
            // from the same schema object, so both hold the same string after population.
            this.Value = schemaObject.Value;
            this.AfterUpdateFromServer();
        }

        public QualifierSArray() : base()
        {
        }

        public string Value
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
             
            Schema.qualifierSArray schemaObject = new Schema.qualifierSArray();

            // Qualifier comes from QualifierString, while Value here resolves to the property
            // declared in this class.
            schemaObject.qualifier = this.Qualifier;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.Value = this.Value;
            return schemaObject;
        }

        public override string ToString()
        {
            // Returns the string directly, so a null Value gives null.
            return Value;
        }
    }
}

/*
 * Represents a string value together with a qualifier flag, converting between this view and the
 * schema qualifierString type. The constructor fills both from the schema object. GetSchemaObject
 * writes them back along with the extra attributes, and ToString returns the value itself.
 * QualifierSArray derives from this class and overrides both population and conversion.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QualifierString class implementation
    /// </summary>
    public class QualifierString : CimString
    {
        private bool _qualifier;
        private string _value;
       
        internal QualifierString(Schema.qualifierString schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // PopulateFromSchemaObject is virtual, so for a QualifierSArray this call runs that
            // class's override rather than the one below.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.qualifierString schemaObject = ( Schema.qualifierString)(schemaObjectData);

            this._qualifier = schemaObject.qualifier;
            // Inside this class, Value refers to this class's property, even on a QualifierSArray,
            // which declares its own Value.
            this.Value = schemaObject.Value;
            this.AfterUpdateFromServer();
        }

        public QualifierString() : base()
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
             
            Schema.qualifierString schemaObject = new Schema.qualifierString();

            schemaObject.qualifier = this.Qualifier;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.Value = this.Value;
            return schemaObject;
        }

        public override string ToString()
        {
            // Performs no conversion or null check, so a null Value gives null.
            return Value;
        }
    }
}

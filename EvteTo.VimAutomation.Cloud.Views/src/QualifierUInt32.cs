/*
 * Represents an unsigned 32-bit value together with a qualifier flag, converting between this view
 * and the schema qualifierUInt32 type. Population copies both fields from the schema object.
 * GetSchemaObject copies them back along with the extra attributes. ToString formats the value.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// QualifierUInt32 class implementation
    /// </summary>
    public class QualifierUInt32 : CimUnsignedInt
    {
        private bool _qualifier;
        /// <summary>
        /// The uint type limits the range to 0 through 4294967295, and the value is copied from the
        /// schema without conversion.
        /// </summary>
        private uint _value;
       
        internal QualifierUInt32(Schema.qualifierUInt32 schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.qualifierUInt32 schemaObject = ( Schema.qualifierUInt32)(schemaObjectData);

            this._qualifier = schemaObject.qualifier;
            this.Value = schemaObject.Value;
            this.AfterUpdateFromServer();
        }

        public QualifierUInt32() : base()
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
        
        public uint Value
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
             
            Schema.qualifierUInt32 schemaObject = new Schema.qualifierUInt32();

            schemaObject.qualifier = this.Qualifier;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Value is always written, as 0 when never set, because nothing here marks it as
            // optional.
            schemaObject.Value = this.Value;
            return schemaObject;
        }

        public override string ToString()
        {
            // Example: Value = 42 gives "42" through uint.ToString.
            return Value.ToString();
        }
    }
}

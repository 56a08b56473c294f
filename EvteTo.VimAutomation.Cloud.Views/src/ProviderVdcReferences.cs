/*
 * Wraps a list of provider VDC references as a view object and converts it to and from the schema
 * type. Population turns each schema reference into a Reference view through
 * SchemaConvertable.ConvertFromSchemaObject, using the same client. GetSchemaObject turns each
 * Reference back through its own GetSchemaObject. A null array stays null in both directions, and
 * an empty array gives an empty array.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// ProviderVdcReferences class implementation
    /// </summary>
    public class ProviderVdcReferences : VCloudExtensible
    {
        private Reference[] _providerVdcReference;
       
        internal ProviderVdcReferences(Schema.ProviderVdcReferencesType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.ProviderVdcReferencesType schemaObject = ( Schema.ProviderVdcReferencesType)(schemaObjectData);

            // Each reference is converted separately; a null source clears the field.
            this._providerVdcReference = null;
            if (schemaObject.ProviderVdcReference!=null)
            {
                this._providerVdcReference = new Reference[schemaObject.ProviderVdcReference.Length];
                for(int i=0;i<schemaObject.ProviderVdcReference.Length;
                i++){
                    // Each element keeps its index, so the view array lines up one to one with the
                    // schema array.
                    this._providerVdcReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.ProviderVdcReference[i], client);
                };
            }
            this.AfterUpdateFromServer();
        }

        public ProviderVdcReferences() : base()
        {
        }

        public Reference[] ProviderVdcReference
        {
            get 
            { 
                return this._providerVdcReference;
            }
            set 
            { 
                this._providerVdcReference = value;
            }
        }
        
		 
        /// <summary>
        /// Produces a fresh schema object whose arrays are new, so they are not shared with this
        /// view.
        /// </summary>
        internal override object GetSchemaObject()
        {
             
            Schema.ProviderVdcReferencesType schemaObject = new Schema.ProviderVdcReferencesType();

            if (this.VCloudExtension!=null)
            {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for(int i=0;i<schemaObject.VCloudExtension.Length;
                i++){
                    schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) this.VCloudExtension[i].GetSchemaObject();
                }
            }
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Uses the same null handling as on the way in: a null property leaves the schema
            // array null, and a length of n gives n converted entries.
            if (this.ProviderVdcReference!=null)
            {
                schemaObject.ProviderVdcReference = new Schema.ReferenceType[this.ProviderVdcReference.Length];
                for(int i=0;i<schemaObject.ProviderVdcReference.Length;
                i++){
                    // Each Reference's GetSchemaObject must return a ReferenceType, or this cast
                    // throws InvalidCastException.
                    schemaObject.ProviderVdcReference[i] = (Schema.ReferenceType) this.ProviderVdcReference[i].GetSchemaObject();
                }
            }
            return schemaObject;
        }
    }
}

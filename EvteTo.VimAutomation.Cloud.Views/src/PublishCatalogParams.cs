/*
 * Carries the single IsPublished flag of a catalog publish request as a view object, converting it
 * to and from PublishCatalogParamsType. The flag is a plain bool, so it is always written out, as
 * false when never set. Extension elements and extra attributes are passed through alongside it.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
using Schema=EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
    /// PublishCatalogParams class implementation
    /// </summary>
    public class PublishCatalogParams : VCloudExtensible
    {
        private bool _isPublished;
       
        internal PublishCatalogParams(Schema.PublishCatalogParamsType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
 
            Schema.PublishCatalogParamsType schemaObject = ( Schema.PublishCatalogParamsType)(schemaObjectData);

            // The schema offers no Specified flag for this value, so it is copied as it is.
            this._isPublished = schemaObject.IsPublished;
            this.AfterUpdateFromServer();
        }

        public PublishCatalogParams() : base()
        {
        }

        public bool IsPublished
        {
            get 
            { 
                return this._isPublished;
            }
            set 
            { 
                this._isPublished = value;
            }
        }
        
		 
        /// <summary>
        /// Builds a new schema object on each call from the current property values.
        /// </summary>
        internal override object GetSchemaObject()
        {
             
            Schema.PublishCatalogParamsType schemaObject = new Schema.PublishCatalogParamsType();

            if (this.VCloudExtension!=null)
            {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for(int i=0;i<schemaObject.VCloudExtension.Length;
                i++){
                    schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType) this.VCloudExtension[i].GetSchemaObject();
                }
            }
            // Converts the extra attributes back to the array form the schema type uses.
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.IsPublished = this.IsPublished;
            return schemaObject;
        }
    }
}

/*
 * Carries a set of import parameters (a move flag, a datastore reference, a source path and vdc
 * and catalog references) and converts them to and from ImportMediaParamsType. The internal
 * constructor and PopulateFromSchemaObject fill the fields from a schema object and turn the two
 * schema references into Reference views. GetSchemaObject works the other way and builds a new
 * schema object from the public properties together with the inherited Params members. The class
 * makes no server requests of its own.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Parameters for importing media to a catalog from a datastore
    /// </summary>
    public class ImportMediaParams : Params
    {
        /// <summary>
        /// Attribute, required
        /// Required attribute of the form xs:boolean
        /// </summary>
        private bool _sourceMove;
        /// <summary>
        /// Optional
        /// 
        /// </summary>
        private string _datastoreMoRef;
        /// <summary>
        /// Optional
        /// 
        /// </summary>
        private string _sourcePath;
        /// <summary>
        /// Optional
        /// 
        /// </summary>
        private Reference _vdc;
        /// <summary>
        /// Optional
        /// 
        /// </summary>
        private Reference _catalog;
        /// <summary>
        /// manual call 
        /// </summary>
        /// <param name="schemaObject"></param>
        /// <param name="client"></param>
        internal ImportMediaParams(ImportMediaParamsType schemaObject, CloudClient client)
            : base((ParamsType)schemaObject, client)
        {
            // Fills the derived fields from the full schema type after the base constructor has
            // handled the shared params data.
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Populates this view object with the data from the corresponding server object.
        /// </summary>
        /// <param name="schemaObjectData">The server object.</param>
        /// <param name="client">The CloudClient object used to communicate with the server.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base fields are filled first. The cast below throws InvalidCastException if the
            // object is not an ImportMediaParamsType.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            ImportMediaParamsType schemaObject = (ImportMediaParamsType)schemaObjectData;
            // Copied directly with no presence check, unlike the nullable flags of the section
            // class.
            _sourceMove = schemaObject.sourceMove;
            _datastoreMoRef = schemaObject.DatastoreMoRef;
            _sourcePath = schemaObject.SourcePath;
            // Each schema reference becomes one Reference view through SchemaConvertable.
            _vdc = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Vdc, client);
            _catalog = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Catalog, client);
            // Called last, once all five fields hold the new values.
            AfterUpdateFromServer();
        }
         /// <summary>
         /// Leaves SourceMove false and the other four fields null.
         /// </summary>
         public ImportMediaParams()
            :
            base()
        {
        }
        /// <summary>
        /// required
        /// </summary>
        public bool SourceMove
        {
            get
            {
                return _sourceMove;
            }
            set
            {
                _sourceMove = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public string DatastoreMoRef
        {
            get
            {
                return _datastoreMoRef;
            }
            set
            {
                _datastoreMoRef = value;
            }
        }    
        /// <summary>
        /// optional
        /// </summary>
        public string SourcePath
        {
            get
            {
                return _sourcePath;
            }
            set
            {
                _sourcePath = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Reference Vdc
        {
            get
            {
                return _vdc;
            }
            set
            {
                _vdc = value;
            }
        }
        /// <summary>
        /// optional
        /// </summary>
        public Reference Catalog
        {
            get
            {
                return _catalog;
            }
            set
            {
                _catalog = value;
            }
        }

        /// <summary>
        /// Builds a new ImportMediaParamsType; Name, AnyAttr, VCloudExtension and Description come
        /// from the inherited Params members.
        /// </summary>
        internal override object GetSchemaObject()
        {

            ImportMediaParamsType schemaObject = new ImportMediaParamsType();

            // Written every time, so a false SourceMove is sent as false.
            schemaObject.sourceMove = SourceMove;
            schemaObject.name =  Name;            
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])AnyAttr;
                // Extensions are converted back in order only when present; otherwise the schema
                // array stays unset.
                if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
           schemaObject.Description =  Description;
           schemaObject.DatastoreMoRef = DatastoreMoRef;
            schemaObject.SourcePath =  SourcePath;
            // Null references are skipped, so the schema's Vdc and Catalog then stay null.
            if (this.Vdc != null)
            {
                schemaObject.Vdc = (ReferenceType)this.Vdc.GetSchemaObject();
            }
            if(this.Catalog!=null)
            {
                schemaObject.Catalog = (ReferenceType)this.Catalog.GetSchemaObject();
            }
            return schemaObject;
        }    
    }
}

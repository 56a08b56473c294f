using System;
using System.Linq;
using System.Xml.Serialization;
using VimType = EvteTo.Vim;
using SchemaExtensions = EvteTo.VimAutomation.Cloud.Schema;
using Extensions = EvteTo.VimAutomation.Cloud.Views;
using CommonUtils = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using Spring.Http;
using Spring.Rest.Client;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// View Metadata Object
    /// </summary>
    public class Metadata : Resource
    {
        private MetadataEntry[] _metadataEntry;

        /// <summary>
        /// Wrapper method to set metadata value
        /// </summary>
        /// <param name="key">Metadata key</param> 
        /// <param name="value">Metadata value</param>
        public void SetMetadataValue(string key, string value)
        {
            // Builds a one-entry metadata document for the single key and value, and posts it to
            // this view's own Href rather than to a per-key URL.
            SchemaExtensions.MetadataEntryType entry = new SchemaExtensions.MetadataEntryType();
            entry.Key=key;
            entry.Value=value;
            SchemaExtensions.MetadataType metadata = new SchemaExtensions.MetadataType();
            metadata.MetadataEntry = new SchemaExtensions.MetadataEntryType[1];
            metadata.MetadataEntry[0] = entry;

            // The server may answer with a task; when it does, the call blocks until that task
            // finishes, so the value is applied before this method returns.
            SchemaExtensions.TaskType task  = Client.RestClient.PostForObject<SchemaExtensions.TaskType>(Href, metadata);

            // A null reply is taken as nothing left to wait for, and the method returns without
            // waiting.
            if (task != null)
            {
                var taskObj = new Task(task, Client);
                taskObj.Wait();
            }
        }

        
        internal Metadata(SchemaExtensions.MetadataType schemaObject, CloudClient client) : base(schemaObject, client) { PopulateFromSchemaObject(schemaObject, client); }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base type fills the shared fields first; this class then reads only the metadata
            // entries from the same document.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            SchemaExtensions.MetadataType schemaObject = (SchemaExtensions.MetadataType) schemaObjectData;
            // When the document has no entries, _metadataEntry is cleared, so a refresh drops
            // entries the server left out.
            if (schemaObject.MetadataEntry != null)
            {
                _metadataEntry = new MetadataEntry[schemaObject.MetadataEntry.Length];
                for (int i = 0; i < schemaObject.MetadataEntry.Length; ++i)
                {
                    _metadataEntry[i] = ConvertFromSchemaObject<MetadataEntry>(schemaObject.MetadataEntry[i], client);
                }
            }
            else
            {
                _metadataEntry = null;
            }
            AfterUpdateFromServer();
        }
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="href">URL location of the resource</param>
        /// <param name="client">client handler value</param>
        public Metadata(string href, CloudClient client) : base(href, client) { }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Metadata() { }
        
        /// <summary>
        /// Metadata key and value pair
        /// </summary>
        public MetadataEntry[] MetadataEntry {
            get
            {
                return _metadataEntry;
            }
            set
            {
                _metadataEntry = value;
            }
        }
        /// <summary>
        /// Copies extensions, links and entries into a new wire document. Null collections stay
        /// null rather than becoming empty arrays.
        /// </summary>
        internal override object GetSchemaObject()
        {
            SchemaExtensions.MetadataType schemaObject = new SchemaExtensions.MetadataType();
            schemaObject.type = Type;
            schemaObject.href = Href;
            schemaObject.AnyAttr = AnyAttr;
            if (VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new SchemaExtensions.VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; ++i)
                {
                    schemaObject.VCloudExtension[i] = (SchemaExtensions.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }
            if (Link != null)
            {
                schemaObject.Link = new SchemaExtensions.LinkType[Link.Length];
                for (int i = 0; i < Link.Length; ++i)
                {
                    schemaObject.Link[i] = (SchemaExtensions.LinkType)Link[i].GetSchemaObject();
                }
            }
            if (MetadataEntry != null)
            {
                schemaObject.MetadataEntry = new SchemaExtensions.MetadataEntryType[MetadataEntry.Length];
                for (int i = 0; i < MetadataEntry.Length; ++i)
                {
                    schemaObject.MetadataEntry[i] = (SchemaExtensions.MetadataEntryType)MetadataEntry[i].GetSchemaObject();
                }
            }
           
            return schemaObject;
        }
        /// <summary>
        /// Updates view data from the server
        ///     Performs a GET request to the URL for this view and sets the view
        ///     properties accordingly. Hidden views are not updated,
        ///     @since 1.0
        /// </summary>
        public override void UpdateViewData()
        {
            SchemaExtensions.MetadataType schemaObject;
            try
            {
                schemaObject = Client.RestClient.GetForObject<SchemaExtensions.MetadataType>(GetHref());
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            PopulateFromSchemaObject(schemaObject, Client);
        }

        /// <summary>
        /// Wrapper method to get a metadata value
        /// </summary>
        /// <param name="key">Metadata key</param>
        /// <returns>The metadata value for the key</returns>
        public virtual MetadataValue GetMetadataValue(string key)
        {
            // The key is appended as a path segment without escaping. For example, key "env" on
            // ".../metadata" gives ".../metadata/env".
            string href = CommonUtils.BuildUrl(Href, "/" + key);
            try
            {
                // The cast throws InvalidCastException if the view returned for that URL is not a
                // MetadataValue, and that exception is then converted like any other failure.
                return (MetadataValue) Client.GetView(href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
    }
}

/*
 * Holds the client-side view of a catalog: an owner reference, a collection of items and a
 * published flag on top of the common entity fields. Server data is copied in by
 * PopulateFromSchemaObject, either at construction or after the GET in UpdateViewData.
 * GetSchemaObject turns the properties back into a CatalogType for sending. GetRetrievalMetaUri
 * supplies the template that GetMetadata builds its URL from, and AdminCatalog overrides it to
 * move that call under the admin path.
 */
using System;
using System.Linq;

using SchemaExtensions=EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;

using CommonUtils=EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using VimType=EvteTo.Vim;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;

using Spring.Http;
using Extensions = EvteTo.VimAutomation.Cloud.Views;

using System.Collections.ObjectModel;
namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Catalog View Class
    /// </summary>
    public class Catalog : Entity
    {
        private Owner _owner;
        private CatalogItems _catalogItems;
        /// <summary>
        /// Null means no value was received or set, and GetSchemaObject then leaves the element
        /// out.
        /// </summary>
        private Nullable<Boolean> _isPublished;
                
        /// <summary>
        /// Population goes through virtual dispatch, so a subclass override runs here, before that
        /// subclass's own constructor body.
        /// </summary>
        internal Catalog(SchemaExtensions.CatalogType schemaObject, CloudClient client) : base(schemaObject, client){ PopulateFromSchemaObject(schemaObject, client); }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);

            SchemaExtensions.CatalogType schemaObject = (SchemaExtensions.CatalogType) schemaObjectData;
            _owner = ConvertFromSchemaObject<Owner>(schemaObject.Owner, client);
            _catalogItems = ConvertFromSchemaObject<CatalogItems>(schemaObject.CatalogItems, client);
            // Only a specified value is copied. When the flag is absent the previous _isPublished
            // stays, so a refresh never resets it to null.
            if(schemaObject.IsPublishedSpecified)
            {
                _isPublished = schemaObject.IsPublished;
            }
            // The hook runs only after the owner, items and flag have been set.
            AfterUpdateFromServer();
        }
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="href">URL location of the resource</param>
        /// <param name="client">client handler value</param>
        public Catalog(string href, CloudClient client) : base(href, client) { }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Catalog() { }
        
        /// <summary>
        /// Reference to the owner of the catalog.
        ///     The owner is a user, @since 1.0
        /// </summary>
        public Owner Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
            }
        }
        /// <summary>
        /// Collection of catalog items. May be empty.
        /// </summary>
        public CatalogItems CatalogItems
        {
            get
            {
                return _catalogItems;
            }
            set
            {
                _catalogItems = value;
            }
        }
        ///<summary/>
        public Nullable<Boolean> IsPublished
        {
            get
            {
                return _isPublished;
            }
            set
            {
                _isPublished = value;
            }
        }


        /// <summary>
        /// Mirrors the AdminCatalog version, but it writes the catalog fields directly because the
        /// object is a plain CatalogType. Null child views and arrays are left unset.
        /// </summary>
        internal override object GetSchemaObject()
        {
            SchemaExtensions.CatalogType schemaObject = new SchemaExtensions.CatalogType();
            schemaObject.id = Id;
            schemaObject.name = Name;
            schemaObject.type = Type;
            schemaObject.href = Href;
            schemaObject.AnyAttr = AnyAttr;

            if(VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new SchemaExtensions.VCloudExtensionType[VCloudExtension.Length];
                for(int i=0; i < VCloudExtension.Length; ++ i)
                {
                    schemaObject.VCloudExtension[i] = (SchemaExtensions.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }                        
            if(Link != null)
            {
                schemaObject.Link = new SchemaExtensions.LinkType[Link.Length];
                for(int i=0; i < Link.Length; ++ i)
                {
                    schemaObject.Link[i] = (SchemaExtensions.LinkType)Link[i].GetSchemaObject();
                }
            }                        
            schemaObject.Description = Description;
            if(Tasks != null)
            {
                schemaObject.Tasks=(SchemaExtensions.TasksInProgressType) Tasks.GetSchemaObject();                
            }
            if(Owner != null)
            {
                schemaObject.Owner=(SchemaExtensions.OwnerType) Owner.GetSchemaObject();                
            }
            if(CatalogItems != null)
            {
                schemaObject.CatalogItems=(SchemaExtensions.CatalogItemsType) CatalogItems.GetSchemaObject();                
            }
            // For example, IsPublished = false still sends false with IsPublishedSpecified true.
            // Only null drops the element.
            if(IsPublished != null)
            {
                schemaObject.IsPublished= IsPublished.Value;
                schemaObject.IsPublishedSpecified = true;
            }
            else
            {
                schemaObject.IsPublishedSpecified = false;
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
            SchemaExtensions.CatalogType schemaObject;
            try
            {
                // Any failure is rethrown through ExceptionUtil.ConvertException before
                // PopulateFromSchemaObject runs, so a failed refresh leaves every field as it was.
                schemaObject = Client.RestClient.GetForObject<SchemaExtensions.CatalogType>(GetHref());
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            PopulateFromSchemaObject(schemaObject, Client);
        }
       
     
        /// <summary>
        /// Gets the retrieval meta URI.
        /// </summary>
        /// <returns>The retrieval URI</returns>
        protected internal virtual string GetRetrievalMetaUri()
        {
            // Template from which GetMetadata builds its path; AdminCatalog returns
            // "/admin/catalog/{id}" instead.
            return "/catalog/{id}";
        }
        /// <summary>
        /// Wrapper method to create Catalog Item.
        /// </summary>
        /// <param name="catalogItem">Catalog Item name</param> 
        /// <returns>The created catalogitem</returns>
        public virtual CatalogItem CreateCatalogItem(CatalogItem catalogItem)
        {
            SchemaExtensions.CatalogItemType schemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<SchemaExtensions.CatalogItemType>(catalogItem);
            SchemaExtensions.CatalogItemType returnSchemaData;
            // The POST target is composed from the base address, Href and the catalogItems
            // template.
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/catalog/{id}/catalogItems");
            try
            {
                returnSchemaData = Client.RestClient.PostForObject<SchemaExtensions.CatalogItemType>(href, schemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // The item is rebuilt from the server reply, so values the server assigns appear in
            // the returned object, not in the argument.
            CatalogItem result = new CatalogItem(returnSchemaData, Client);
            return result;
        }
/// <summary>
        /// Wrapper method to get metadata
        /// </summary>
        public virtual Metadata GetMetadata()
        {
            // Starts from Href plus "/metadata", then composes it with both the template from
            // GetRetrievalMetaUri and the plain catalog template. For an AdminCatalog the first
            // template is "/admin/catalog/{id}/metadata".
            string relativeHref = CommonUtils.BuildUrl(Href, "/metadata");

            relativeHref = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,relativeHref,
                    CommonUtils.BuildUrl(GetRetrievalMetaUri(),"/metadata"),"/catalog/{id}/metadata");
            // The composed path is prefixed with the service base address before GetView is called
            // with it.
            string absoluteHref = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, relativeHref);

            try
            {
                return (Metadata) Client.GetView(absoluteHref);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
    }
}

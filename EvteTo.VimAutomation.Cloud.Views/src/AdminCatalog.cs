/*
 * Represents a catalog as seen through the administrative API, reusing Catalog's fields but
 * fetching, serializing and addressing it under admin URLs. Server data arrives as an
 * AdminCatalogType and is copied into the inherited fields by PopulateFromSchemaObject, after
 * which AfterUpdateFromServer fills in a missing owner link. GetSchemaObject does the reverse, and
 * UpdateServerData sends its result with a PUT, returning a new AdminCatalog built from the reply.
 * The other methods call metadata, owner, publish and delete URLs derived from Href, and every
 * failure passes through ExceptionUtil.ConvertException.
 */
using System;
using System.Linq;
using SchemaExtensions=EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using CommonUtils=EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using Spring.Rest.Client.Support;
using Spring.Http;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Admin Catalog View Class. Exposes all properties that are available to system administrators.
    /// </summary>
    public class AdminCatalog :Catalog
    {
        
        /// <summary>
        /// Gives the owner a link when the server sent an owner without one, by appending "owner"
        /// to this catalog's Href. Nothing happens if there is no owner, if the owner already has
        /// an Href, or if this catalog has none. It is declared without override, so the call in
        /// Catalog.PopulateFromSchemaObject does not reach it, and the override below calls it
        /// itself.
        /// </summary>
        internal void AfterUpdateFromServer()
        {//Initialize Owner Data if empty
            if (this.Owner != null && String.IsNullOrEmpty(this.Owner.Href) && !String.IsNullOrEmpty(this.Href))
            {
                this.Owner.Href = CommonUtils.BuildUrl(this.Href,"owner");
            }
        }

        internal AdminCatalog(SchemaExtensions.AdminCatalogType schemaObject, CloudClient client) : base(schemaObject, client){ PopulateFromSchemaObject(schemaObject, client); }
        
        /// <summary>
        /// The data passed in must be an AdminCatalogType. Base population fills Owner,
        /// CatalogItems and IsPublished first, so the owner link is derived from fresh values.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            SchemaExtensions.AdminCatalogType schemaObject = (SchemaExtensions.AdminCatalogType) schemaObjectData;
            AfterUpdateFromServer();
        }
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="href">URL location of the resource</param>
        /// <param name="client">client handler value</param>
        public AdminCatalog(string href, CloudClient client) : base(href, client) { }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AdminCatalog() { }

        /// <summary>
        /// Rebuilds a serializable AdminCatalogType from the current property values, converting
        /// nested views through their own GetSchemaObject. Null arrays and null child views stay
        /// unset in the result, while an empty array becomes an empty array.
        /// </summary>
        internal override object GetSchemaObject()
        {
            SchemaExtensions.AdminCatalogType schemaObject = new SchemaExtensions.AdminCatalogType();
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
            // Owner, CatalogItems and IsPublished are assigned through the CatalogType view of the
            // object, the type that declares them.
            if(Owner != null)
            {
                ((SchemaExtensions.CatalogType)schemaObject).Owner=(SchemaExtensions.OwnerType) Owner.GetSchemaObject();                
            }
            if(CatalogItems != null)
            {
                ((SchemaExtensions.CatalogType)schemaObject).CatalogItems=(SchemaExtensions.CatalogItemsType) CatalogItems.GetSchemaObject();                
            }
            // IsPublishedSpecified tells XmlSerializer whether to write IsPublished. A null
            // property clears it and the element is omitted, while false is still written with the
            // flag set.
            if(IsPublished != null)
            {
                ((SchemaExtensions.CatalogType)schemaObject).IsPublished= IsPublished.Value;
                ((SchemaExtensions.CatalogType)schemaObject).IsPublishedSpecified = true;
            }
            else
            {
                ((SchemaExtensions.CatalogType)schemaObject).IsPublishedSpecified = false;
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
            // Fetches from GetHref() and repopulates this instance. If the reply leaves
            // IsPublished out, the old value remains, because Catalog copies it only when it is
            // specified.
            SchemaExtensions.AdminCatalogType schemaObject;
            try
            {
                schemaObject = Client.RestClient.GetForObject<SchemaExtensions.AdminCatalogType>(GetHref());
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
        protected internal override string GetRetrievalMetaUri()
        {
            // Overrides Catalog's "/catalog/{id}" template, so Catalog.GetMetadata running for an
            // admin catalog composes its URL from the admin path.
            return "/admin/catalog/{id}";
        }
        /// <summary>
        /// Wrapper method to create AdminMetadata.
        /// </summary>
        /// <param name="metadata">AdminMetadata name</param> 
        /// <returns>the metadata task</returns>
        public virtual Task CreateMetadata_Task(Metadata metadata)
        {
            SchemaExtensions.MetadataType schemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<SchemaExtensions.MetadataType>(metadata);
            SchemaExtensions.TaskType returnSchemaData;
            // The admin metadata template is composed with the service base address and Href to
            // form the POST target. The server answers with a task, which is wrapped and returned.
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/catalog/{id}/metadata");
            try
            {
                returnSchemaData = Client.RestClient.PostForObject<SchemaExtensions.TaskType>(href, schemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            var result = new Task(returnSchemaData, Client);
            return result;
        }
        /// <summary>
        /// Wrapper method to create AdminMetadata.
        /// </summary>
        /// <param name="metadata">AdminMetadata name</param> 
        public void CreateMetadata(Metadata metadata)
        {
            var _taskObj = CreateMetadata_Task(metadata);
            //wait for the task completion here
            _taskObj.Wait();
        }

        /// <summary>
        /// Wrapper method to delete a catalog
        /// </summary>
        public void Delete()
        {
            try
            {
                // Sends a DELETE to Href and reads no reply, so unlike CreateMetadata there is no
                // task to wait on.
                Client.RestClient.Delete(Href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Wrapper method to update the catalog on the server
        /// </summary>        
        /// <returns>the updated adminCatalog</returns>
        public AdminCatalog UpdateServerData()
        {
            SchemaExtensions.AdminCatalogType AdminCatalogSchemaData = (SchemaExtensions.AdminCatalogType)GetSchemaObject();
            // The hook runs before the request callback is built, so any change it makes to the
            // schema object goes into the PUT body.
            BeforeUpdateServerData(AdminCatalogSchemaData);
                 // The callback serializes the body with the client's message converters, and the
                 // extractor reads the reply back as an AdminCatalogType.
                 var requestCallBack = new HttpEntityRequestCallback(AdminCatalogSchemaData, typeof(SchemaExtensions.AdminCatalogType), Client.RestClient.MessageConverters);
           var responseExtractor = new MessageConverterResponseExtractor<SchemaExtensions.AdminCatalogType>(Client.RestClient.MessageConverters);
SchemaExtensions.AdminCatalogType AdminCatalogResult;
            try
            {
                AdminCatalogResult = Client.RestClient.Execute<SchemaExtensions.AdminCatalogType>(Href, HttpMethod.PUT, requestCallBack, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            // This instance is not changed; callers must use the returned AdminCatalog to see the
            // server's values.
            AdminCatalog returnObject = new AdminCatalog(AdminCatalogResult, Client);
            return returnObject;
        }

     
        /// <summary>
        /// Wrapper method to get Metadata
        /// </summary>        
        public virtual Metadata GetMetadata()
        {
            
            // This method is virtual rather than override, so it hides Catalog.GetMetadata, and a
            // caller holding a Catalog reference runs the base version. The cast is inside the
            // try, so a view of another type is also rethrown through ConvertException.
            string relativeHref = CommonUtils.BuildUrl(Href, "/metadata");

            try
            {
                return (Metadata) Client.GetView(relativeHref);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        /// <summary>
        /// Wrapper method to get Owner
        /// </summary>        
        public virtual Owner GetOwner()
        {
            
            // Same pattern as GetMetadata, using the owner link under Href.
            string relativeHref = CommonUtils.BuildUrl(Href, "/owner");

            try
            {
                return (Owner) Client.GetView(relativeHref);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
               

        /// <summary>
        /// Wrapper method to post Publish
        /// </summary>
        /// <param name="isPublished">set to true to make the catalog available to all organizations.</param>
        public virtual void Publish(Boolean isPublished)        
        {
            // Sends only the published flag to the publish action. The reply is not turned into a
            // view, so the local IsPublished keeps its old value until UpdateViewData runs.
            SchemaExtensions.PublishCatalogParamsType schemaObject = new SchemaExtensions.PublishCatalogParamsType();
            schemaObject.IsPublished = isPublished;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/catalog/{id}/action/publish");            
            try
            {
                Client.RestClient.PostForMessage(href, schemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }            
        }
        /// <summary>
        /// Wrapper method to post Publish
        /// </summary>
        /// <param name="publishCatalogParams">params for publishing</param> 
        public virtual void Publish(PublishCatalogParams publishCatalogParams)
        {
            // Posts caller-built publish parameters, converted to their schema form, to the same
            // action as the Boolean overload.
            SchemaExtensions.PublishCatalogParamsType schemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<SchemaExtensions.PublishCatalogParamsType>(publishCatalogParams);
                        string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/catalog/{id}/action/publish");
            try
            {
                Client.RestClient.PostForMessage(href, schemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
    }
}

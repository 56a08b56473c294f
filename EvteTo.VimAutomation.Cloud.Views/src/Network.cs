using System;
using System.Linq;

using SchemaExtensions=EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;

using CommonUtils=EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using VimType=EvteTo.Vim;
using EvteTo.VimAutomation.Cloud.Views.Util;
using Spring.Rest.Client;
using Spring.Http;
using Spring.Rest.Client.Support;
using Extensions = EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Common base class. Identifies a network. Concrete subclasses are  NetworkRoutedType and NetworkExternalType.
    /// </summary>
    public abstract class Network : Entity
    {
        private NetworkConfiguration _configuration;
                
        /// <summary>
        /// The configuration is read from the wire document during construction; the concrete
        /// network type is decided by subclasses.
        /// </summary>
        internal Network(SchemaExtensions.NetworkType schemaObject, CloudClient client) : base(schemaObject, client){ PopulateFromSchemaObject(schemaObject, client); }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);

            SchemaExtensions.NetworkType schemaObject = (SchemaExtensions.NetworkType) schemaObjectData;
            // The configuration is replaced on each refresh, so it becomes null if the server
            // leaves it out.
            _configuration = ConvertFromSchemaObject<NetworkConfiguration>(schemaObject.Configuration, client);
            AfterUpdateFromServer();
        }
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="href">URL location of the resource</param>
        /// <param name="client">client handler value</param>
        public Network(string href, CloudClient client) : base(href, client) { }
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Network() { }
        
        /// <summary>
        /// Network configuration. Subclasses implement a specific network type.
        /// </summary>
        public NetworkConfiguration Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                _configuration = value;
            }
        }
        /// <summary>
        /// Updates view data from the server
        ///     Performs a GET request to the URL for this view and sets the view
        ///     properties accordingly. Hidden views are not updated,
        ///     @since 1.0
        /// </summary>
        public override void UpdateViewData()
        {
            SchemaExtensions.NetworkType schemaObject;
            try
            {
                schemaObject = Client.RestClient.GetForObject<SchemaExtensions.NetworkType>(GetHref());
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
            // Network lookups always use the admin path, so these calls need administrator rights
            // on the server.
            return "/admin/network/{id}";
        }
        /// <summary>
        /// Wrapper method to create Metadata.
        /// </summary>
        /// <param name="metadata">Metadata name</param> 
        /// <returns>the task for creation of metadata</returns>
        public virtual Task CreateMetadata_Task(Metadata metadata)
        {
            SchemaExtensions.MetadataType schemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<SchemaExtensions.MetadataType>(metadata);
            SchemaExtensions.TaskType returnSchemaData;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/network/{id}/metadata");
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
        /// Wrapper method to create Metadata.
        /// </summary>
        /// <param name="metadata">Metadata name</param> 
        public void CreateMetadata(Metadata metadata)
        {
            var _taskObj = CreateMetadata_Task(metadata);
            //wait for the task completion here
            _taskObj.Wait();
        }

        /// <summary>
        /// Wrapper method to delete an existing Network
        /// </summary>
        public Task Delete_Task()
        {
            // DELETE is sent through Execute with an Accept header so that the task document in
            // the reply can be parsed.
            var requestCallBack = new AcceptHeaderRequestCallback(typeof(SchemaExtensions.TaskType), Client.RestClient.MessageConverters);
            var responseExtractor = new MessageConverterResponseExtractor<SchemaExtensions.TaskType>(Client.RestClient.MessageConverters);
            SchemaExtensions.TaskType result;
            try
            {
                    result = Client.RestClient.Execute<SchemaExtensions.TaskType>(Href, HttpMethod.DELETE, requestCallBack, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            var task = new Task(result, Client);
            return task;
        }
        /// <summary>
        /// Wrapper method to delete an existing Network
        /// </summary>
        public void Delete()
        {
            // Blocks until the server's delete task completes.
            var _taskObj = Delete_Task();
            //wait for the task completion here
            _taskObj.Wait();
        }
        /// <summary>
        /// Wrapper method to get Metadata
        /// </summary>
        public virtual Metadata GetMetadata()
        {
            
            string relativeHref = CommonUtils.BuildUrl(Href, "/metadata");

            // The metadata Href is matched against the retrieval template, then against the fixed
            // admin template, and then made absolute.
            relativeHref = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,relativeHref,
                    CommonUtils.BuildUrl(GetRetrievalMetaUri(),"/metadata"),"/admin/network/{id}/metadata");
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
               

        /// <summary>
        /// Wrapper method to post Reset
        /// </summary>        
        public virtual Task Reset_Task()
        {   
            // The reset action has no body; a null request object is posted, and only the task
            // that comes back is used.
            object schemaObject = null;
            SchemaExtensions.TaskType returnSchemaData;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/network/{id}/action/reset");            
            try
            {
                returnSchemaData = Client.RestClient.PostForObject<SchemaExtensions.TaskType>(href, schemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task result = new Task(returnSchemaData, Client);
            return result;            
        }
        /// <summary>
        /// Wrapper method to post Reset
        /// </summary>        
        public void Reset()
        {            
            var _taskObj = Reset_Task();
            //wait for the task completion here
            _taskObj.Wait();
        }

        /// <summary>
        /// Wrapper method to post SyncSyslogServerSettings
        /// </summary>        
        public virtual Task SyncSyslogServerSettings_Task()
        {   
            // Like reset, this action is posted with no body and returns a task.
            object schemaObject = null;
            SchemaExtensions.TaskType returnSchemaData;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/network/{id}/action/syncSyslogServerSettings");            
            try
            {
                returnSchemaData = Client.RestClient.PostForObject<SchemaExtensions.TaskType>(href, schemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task result = new Task(returnSchemaData, Client);
            return result;            
        }
        /// <summary>
        /// Wrapper method to post SyncSyslogServerSettings
        /// </summary>        
        public void SyncSyslogServerSettings()
        {            
            var _taskObj = SyncSyslogServerSettings_Task();
            //wait for the task completion here
            _taskObj.Wait();
        }
    }
}

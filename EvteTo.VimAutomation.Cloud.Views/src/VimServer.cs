/*
 * Mirrors a VimServer record as a client-side view object. PopulateFromSchemaObject copies a
 * VimServerType into private fields, and GetSchemaObject builds a new VimServerType from the
 * current properties. UpdateViewData reads the record again with GET and repopulates the fields.
 * UpdateServerData_Task sends the GetSchemaObject result with PUT. The import, reconnect and
 * unregister operations POST to a path composed from the REST client's base address and this
 * object's Href, and each _Task method has a twin that calls Wait on the returned Task. Every REST
 * failure is rethrown through ExceptionUtil.ConvertException.
 */
using System;
using Spring.Rest.Client.Support;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Interop.V1;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.Vim;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class VimServer : Server , ViewBaseMirroredObject
    {

        /// <summary>
        /// Used as both the Type and the Value of the managed object reference built in GetVIView.
        /// </summary>
        private const string SERVICE_INSTANCE = "ServiceInstance";

        #region ViewBaseMirroredObject implementation

        /// <summary>
        /// Reaches the ServiceInstance object through the ViCore client tied to this object,
        /// passing properties unchanged to GetViNetView.
        /// </summary>
        object ViewBaseMirroredObject.GetVIView(string[] properties)
        {
			VIAutomation viClient = InteropUtil.GetViClient(this);

			ManagedObjectReference serviceInstanceRef = new ManagedObjectReference();
			serviceInstanceRef.Type = SERVICE_INSTANCE;
			serviceInstanceRef.Value = SERVICE_INSTANCE;
			// The reference is passed in its ToString form rather than as the object, and the
			// ViewBase result is returned without further casting.
			ViewBase serviceInstance = viClient.MoService.GetViNetView<ViewBase>(serviceInstanceRef.ToString(), properties);

			return serviceInstance;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the view from a schema object already read from the server: the base constructor
        /// receives it first, then this type's own fields are filled.
        /// </summary>
        internal VimServer(VimServerType schemaObject, CloudClient client)
           : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Called by the constructor and by UpdateViewData. Base fields are copied before the cast,
        /// so a schemaObjectData that is not a VimServerType throws InvalidCastException only after
        /// the base part has been applied.
        /// </summary>
        internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            VimServerType schemaObject = (VimServerType)schemaObjectData;
            this._isEnabled = schemaObject.IsEnabled;
            // IsConnected is optional in the schema. When IsConnectedSpecified is false the field
            // is not touched, so a new object keeps null and a repopulated one keeps its earlier
            // value.
            if (schemaObject.IsConnectedSpecified)
            {
                this._isConnected = schemaObject.IsConnected;
            }
            this._shieldManagerHost = schemaObject.ShieldManagerHost;
            this._shieldManagerUserName = schemaObject.ShieldManagerUserName;
            this._uuid = schemaObject.Uuid;
            // Runs last so the hook sees every field of this type already updated.
            AfterUpdateFromServer();
        }
		
		 
		/// <summary>
		/// Adds no field setup of its own beyond the base constructor; the fields of this type stay
		/// at their defaults until PopulateFromSchemaObject runs.
		/// </summary>
		public VimServer (String href, CloudClient client) : base( href,client )
        {
        }		

         public VimServer () : base( )
        {
        }		

		#endregion

        #region Properties

        private bool _isEnabled;
        
        public bool IsEnabled
        {
            get
            {
				return this._isEnabled;
            }
            set
            {
                this._isEnabled = value;
            }
        }

        /// <summary>
        /// Nullable so that an IsConnected missing from the server record stays distinct from
        /// false; GetSchemaObject sends it back only when it is non-null.
        /// </summary>
        private bool? _isConnected;
        
        public bool? IsConnected
        {
            get
            {
				return this._isConnected;
            }
            set
            {
                this._isConnected = value;
            }
        }

        private string _shieldManagerHost;
        
        public string ShieldManagerHost
        {
            get
            {
				return this._shieldManagerHost;
            }
            set
            {
                this._shieldManagerHost = value;
            }
        }

        private string _shieldManagerUserName;
        
        public string ShieldManagerUserName
        {
            get
            {
				return this._shieldManagerUserName;
            }
            set
            {
                this._shieldManagerUserName = value;
            }
        }

        private string _uuid;
        
        public string Uuid
        {
            get
            {
				return this._uuid;
            }
            set
            {
                this._uuid = value;
            }
        }
        #endregion

        /// <summary>
        /// Builds a new VimServerType from the current property values. Extensions, links and tasks
        /// are converted through their own GetSchemaObject, and null arrays or a null Tasks are
        /// left unset rather than sent as empty.
        /// </summary>
        internal override Object GetSchemaObject()
        {
            VimServerType schemaObject = new VimServerType();
            schemaObject.id = this.Id;
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
            if (this.Link != null)
            {
                // The new array has the same length and order as Link; for example, two links give
                // a LinkType[2] whose entries are the converted links at the same indexes.
                schemaObject.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                    schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
            schemaObject.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObject.Tasks = (TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            schemaObject.Username = this.Username;
            schemaObject.Password = this.Password;
            schemaObject.Url = this.Url;
            schemaObject.IsEnabled = this.IsEnabled;
            // A null IsConnected sets IsConnectedSpecified to false so the value is marked absent;
            // true or false is copied and marked present.
            if (this.IsConnected != null)
            {
            schemaObject.IsConnected = (bool)IsConnected;
            schemaObject.IsConnectedSpecified = true;
            }
            else
            {
            schemaObject.IsConnectedSpecified = false;
            }
            schemaObject.ShieldManagerHost = this.ShieldManagerHost;
            schemaObject.ShieldManagerUserName = this.ShieldManagerUserName;
            schemaObject.Uuid = this.Uuid;
            return schemaObject;
        }
		
		/// <summary>
		/// Re-reads this record with GET at GetHref and overwrites the fields through
		/// PopulateFromSchemaObject; if the GET fails, the converted exception is thrown before any
		/// field changes.
		/// </summary>
		public override void UpdateViewData()
		{
			String href = this.GetHref();
			VimServerType schemaObject;
			try
			{
				schemaObject = Client.RestClient.GetForObject<VimServerType>(href);
			} 
			catch (Exception ex) 
			{
				throw ExceptionUtil.ConvertException(ex, Client);
			}
			this.PopulateFromSchemaObject(schemaObject, Client);
		}
			
 

      /// <summary>
      /// Converts the caller's parameters to their schema type, POSTs them to the importMedia
      /// operation path and wraps the MediaType reply in a new Media view bound to the same client.
      /// </summary>
      public virtual Media ImportMedia(  ImportMediaParams importMediaParams)
           
        {
            ImportMediaParamsType importMediaParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<ImportMediaParamsType>(importMediaParams);

             MediaType mediaResponse;
            // The operation path combines the REST client's base address, this object's Href and a
            // template that carries an {id} placeholder.
            string href = CommonUtils.ComposeOperationHref ( Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/vimServer/{id}/importMedia");
            try
            {
                mediaResponse = Client.RestClient.PostForObject<MediaType>(href, importMediaParamsSchemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Media mediaObject = new Media(mediaResponse, Client);
             return mediaObject ;
        }
 

      /// <summary>
      /// Same request flow as ImportMedia, with the VAppType reply wrapped in a new VApp view.
      /// </summary>
      public virtual VApp ImportVmAsVApp(  ImportVmAsVAppParams importVmAsVAppParams)
           
        {
            ImportVmAsVAppParamsType importVmAsVAppParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<ImportVmAsVAppParamsType>(importVmAsVAppParams);

             VAppType vAppResponse;
            string href = CommonUtils.ComposeOperationHref ( Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/vimServer/{id}/importVmAsVApp");
            try
            {
                vAppResponse = Client.RestClient.PostForObject<VAppType>(href, importVmAsVAppParamsSchemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            VApp vAppObject = new VApp(vAppResponse, Client);
             return vAppObject ;
        }
 

      /// <summary>
      /// Same request flow as ImportMedia, with the VAppTemplateType reply wrapped in a new
      /// VAppTemplate view.
      /// </summary>
      public virtual VAppTemplate ImportVmAsVAppTemplate(  ImportVmAsVAppTemplateParams importVmAsVAppTemplateParams)
           
        {
            ImportVmAsVAppTemplateParamsType importVmAsVAppTemplateParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<ImportVmAsVAppTemplateParamsType>(importVmAsVAppTemplateParams);

             VAppTemplateType vAppTemplateResponse;
            string href = CommonUtils.ComposeOperationHref ( Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/vimServer/{id}/importVmAsVAppTemplate");
            try
            {
                vAppTemplateResponse = Client.RestClient.PostForObject<VAppTemplateType>(href, importVmAsVAppTemplateParamsSchemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            VAppTemplate vAppTemplateObject = new VAppTemplate(vAppTemplateResponse, Client);
             return vAppTemplateObject ;
        }
 

      /// <summary>
      /// Posts the import request and returns a Task view for the server's TaskType reply; this
      /// method does not call Wait itself.
      /// </summary>
      public virtual Task ImportVmIntoExistingVApp_Task(  ImportVmIntoExistingVAppParams importVmIntoExistingVAppParams)
           
        {
            ImportVmIntoExistingVAppParamsType importVmIntoExistingVAppParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<ImportVmIntoExistingVAppParamsType>(importVmIntoExistingVAppParams);

             TaskType taskResponse;
            string href = CommonUtils.ComposeOperationHref ( Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/vimServer/{id}/importVmIntoExistingVApp");
            try
            {
                taskResponse = Client.RestClient.PostForObject<TaskType>(href, importVmIntoExistingVAppParamsSchemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task taskObject = new Task(taskResponse, Client);
             return taskObject ;
        }
       /// <summary>
       /// Calls Wait on the Task from ImportVmIntoExistingVApp_Task before returning, and does not
       /// hand that Task back to the caller.
       /// </summary>
       public void ImportVmIntoExistingVApp(  ImportVmIntoExistingVAppParams importVmIntoExistingVAppParams)
       {
            Task taskObject = this.ImportVmIntoExistingVApp_Task( importVmIntoExistingVAppParams);
            taskObject.Wait();
      
        }

      /// <summary>
      /// Sends the current state with PUT. GetSchemaObject runs first, so the body carries the
      /// property values as they are at call time. BeforeUpdateServerData gets the schema object
      /// before it is serialized, so any change it makes ends up in the body.
      /// </summary>
      public Task UpdateServerData_Task( )
        {
            VimServerType vimServerSchemaObject = (VimServerType)this.GetSchemaObject();
            this.BeforeUpdateServerData(vimServerSchemaObject);             
            // The body is written as VimServerType with the REST client's message converters, and
            // the reply is read back as a TaskType with the same converters.
            HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(vimServerSchemaObject, typeof(VimServerType), Client.RestClient.MessageConverters);
            MessageConverterResponseExtractor<TaskType> responseExtractor = new MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
            TaskType response;
            try
            {
                // Targets Href itself rather than a composed operation path, so the update goes to
                // the record's own address.
                response = Client.RestClient.Execute<TaskType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);    
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }             
            Task responseObject = new Task(response, Client);
            return responseObject;
     }       
       /// <summary>
       /// Calls Wait on the Task from UpdateServerData_Task and returns nothing.
       /// </summary>
       public void UpdateServerData( )
       {
            Task taskObject = this.UpdateServerData_Task( );
            taskObject.Wait();
      }
 

      /// <summary>
      /// Fetches the view at Href plus /hostReferences through Client.GetView and casts it. The
      /// cast sits inside the try, so a view of another type is also rethrown through
      /// ExceptionUtil.ConvertException.
      /// </summary>
      public virtual VELLATROHostReferences GetHostReferences()
        {            
            string href = CommonUtils.BuildUrl(this.Href, "/hostReferences");
            try
            {
                return (VELLATROHostReferences)Client.GetView(href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }		
        }        
 

      /// <summary>
      /// Same pattern as GetHostReferences, for the /networks sub-path cast to VimObjectRefList.
      /// </summary>
      public virtual VimObjectRefList GetNetworks()
        {            
            string href = CommonUtils.BuildUrl(this.Href, "/networks");
            try
            {
                return (VimObjectRefList)Client.GetView(href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }		
        }        
 

      /// <summary>
      /// Same pattern as GetHostReferences, for the /resourcePoolList sub-path.
      /// </summary>
      public virtual ResourcePoolList GetResourcePoolList()
        {            
            string href = CommonUtils.BuildUrl(this.Href, "/resourcePoolList");
            try
            {
                return (ResourcePoolList)Client.GetView(href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }		
        }        
 

      /// <summary>
      /// Same pattern as GetHostReferences, for the /vmsList sub-path.
      /// </summary>
      public virtual VmObjectRefsList GetVmsList()
        {            
            string href = CommonUtils.BuildUrl(this.Href, "/vmsList");
            try
            {
                return (VmObjectRefsList)Client.GetView(href);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }		
        }        
 

      /// <summary>
      /// Triggers the forcevimserverreconnect action with a null POST body and returns the server's
      /// TaskType reply as a Task view.
      /// </summary>
      public virtual Task Forcevimserverreconnect_Task()
        {
            object objActionSchemaObject =  null;
             TaskType taskResponse;
            string href = CommonUtils.ComposeOperationHref ( Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/vimServer/{id}/action/forcevimserverreconnect");
            try
            {
                taskResponse = Client.RestClient.PostForObject<TaskType>(href, objActionSchemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task taskObject = new Task(taskResponse, Client);
             return taskObject ;
        }
       /// <summary>
       /// Calls Wait on the Task from Forcevimserverreconnect_Task before returning.
       /// </summary>
       public void Forcevimserverreconnect()
       {
            Task taskObject = this.Forcevimserverreconnect_Task();
            taskObject.Wait();
      
        }
 

      /// <summary>
      /// Same flow as Forcevimserverreconnect_Task, for the unregister action path.
      /// </summary>
      public virtual Task Unregister_Task()
        {
            object objActionSchemaObject =  null;
             TaskType taskResponse;
            string href = CommonUtils.ComposeOperationHref ( Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/vimServer/{id}/action/unregister");
            try
            {
                taskResponse = Client.RestClient.PostForObject<TaskType>(href, objActionSchemaObject);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task taskObject = new Task(taskResponse, Client);
             return taskObject ;
        }
       /// <summary>
       /// Calls Wait on the Task from Unregister_Task before returning.
       /// </summary>
       public void Unregister()
       {
            Task taskObject = this.Unregister_Task();
            taskObject.Wait();
      
        }
 
    }
}

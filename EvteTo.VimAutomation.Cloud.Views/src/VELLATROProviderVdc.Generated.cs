/*
 * Wraps a provider datacenter resource from the cloud REST admin API as an editable view object
 * and keeps it in sync with its schema (wire) type. Data comes in through
 * PopulateFromSchemaObject, which the internal constructor and UpdateViewData call, and goes out
 * through GetSchemaObject, which UpdateServerData serializes into a PUT. Property setters only
 * change local fields, so edits reach the server only when UpdateServerData is called. Delete,
 * Enable, Disable and the resource pool updates are separate REST calls built from Href. Every
 * REST failure is rethrown through ExceptionUtil.ConvertException with the same client.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
	using EvteTo.VimAutomation.Cloud.Views.Util;
	using System;
    using EvteTo.VimAutomation.Cloud.Views;
    using EvteTo.VimAutomation.Cloud.Schema;

	/// <summary>
	/// Adds datastore, resource pool, vCenter server, host and hardware version data to the fields
	/// inherited from ProviderVdc.
	/// </summary>
	public class VELLATROProviderVdc: ProviderVdc 
	{
		/// <summary>
		/// Filled by PopulateFromSchemaObject and turned back into an array of VimObjectRefType by
		/// GetSchemaObject.
		/// </summary>
		private VimObjectRefs _dataStoreRefs;
		private VimObjectRefs _resourcePoolRefs;
		/// <summary>
		/// One converted Reference per element of the schema VimServer array, in the same order.
		/// </summary>
		private Reference[] _vimServer;
		private VELLATROHostReferences _hostReferences;
		/// <summary>
		/// Kept as the raw string from the server; no parsing or range check is applied.
		/// </summary>
		private string _highestSupportedHardwareVersion;
        
        #region Constructors
		
		/// <summary>
		/// Lets the library build a view straight from a deserialized response, as UpdateServerData
		/// does with the PUT reply.
		/// </summary>
		internal VELLATROProviderVdc( EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType schemaObject, CloudClient client)
			: base(schemaObject, client)
		{
			this.PopulateFromSchemaObject(schemaObject, client);
		}
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// Precondition: schemaObjectData must be a VELLATROProviderVdcType. The `as` cast yields
		/// null for any other type, and the first schemaObject access then throws.
		/// </summary>
		internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
		{
			var schemaObject = schemaObjectData as EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType;
			
			// Inherited fields are set first, so that the AfterUpdateFromServer call at the end
			// sees base and derived fields together.
			base.PopulateFromSchemaObject(schemaObjectData, client);

			// DataStoreRefs, ResourcePoolRefs and HostReferences are assigned whatever the
			// converter returns for their schema values, including a null schema value.
			this._dataStoreRefs = SchemaConvertable.ConvertFromSchemaObject<VimObjectRefs >(schemaObject.DataStoreRefs, client);
			this._resourcePoolRefs = SchemaConvertable.ConvertFromSchemaObject<VimObjectRefs >(schemaObject.ResourcePoolRefs, client);
			// When the response has no VimServer array, _vimServer is not assigned, so the object
			// keeps the array it held before. On a new object that is null.
			if (schemaObject.VimServer != null)
			{
				this._vimServer = new Reference[schemaObject.VimServer.Length];
				for(int i = 0; i < schemaObject.VimServer.Length; i++)
				{
					this._vimServer[i] = SchemaConvertable.ConvertFromSchemaObject<Reference >(schemaObject.VimServer[i], client);
				}
			}
			this._hostReferences = SchemaConvertable.ConvertFromSchemaObject<VELLATROHostReferences >(schemaObject.HostReferences, client);
			this._highestSupportedHardwareVersion = schemaObject.HighestSupportedHardwareVersion;
			
			// Runs only after every field above is assigned, so the hook sees the complete
			// refreshed state.
			AfterUpdateFromServer();
		}

		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Only the address and client are stored through the base class. This class's own fields
		/// stay null until UpdateViewData or PopulateFromSchemaObject fills them.
		/// </summary>
		public VELLATROProviderVdc(string href, CloudClient client)
			: base(href, client)
		{
		}
		
		/// <summary>
		/// Leaves every field at its default. A caller must set Href and the client-related state
		/// through the base class before using any REST method.
		/// </summary>
		public VELLATROProviderVdc()
			:
			base()
		{
		}
		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Setters change only this view. The new value reaches the server only through
		/// GetSchemaObject, when UpdateServerData is called.
		/// </summary>
		public VimObjectRefs DataStoreRefs 
		{
			get
			{
				return this._dataStoreRefs;
			}

			set
			{
				this._dataStoreRefs = value;
			}
		}
		
		public VimObjectRefs ResourcePoolRefs 
		{
			get
			{
				return this._resourcePoolRefs;
			}

			set
			{
				this._resourcePoolRefs = value;
			}
		}
		
		/// <summary>
		/// The getter returns the stored array itself, so changes to its elements show up in the
		/// next GetSchemaObject call.
		/// </summary>
		public Reference[] VimServer 
		{
			get
			{
				return this._vimServer;
			}

			set
			{
				this._vimServer = value;
			}
		}
		
		public VELLATROHostReferences HostReferences 
		{
			get
			{
				return this._hostReferences;
			}

			set
			{
				this._hostReferences = value;
			}
		}
		
		public string HighestSupportedHardwareVersion 
		{
			get
			{
				return this._highestSupportedHardwareVersion;
			}

			set
			{
				this._highestSupportedHardwareVersion = value;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Builds a new VELLATROProviderVdcType from the current properties, base ones first and
		/// then this class's own. UpdateServerData sends the result. Arrays are rebuilt element by
		/// element through each item's GetSchemaObject, and nested views are converted only when
		/// they are non-null.
		/// </summary>
		internal override object GetSchemaObject()
		{	
				// For nullable Status, the value is copied and statusSpecified is set to true when
				// it has a value. Otherwise only statusSpecified is set to false, so an unset
				// Status stays distinct from the type's default value.
				var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType();schemaObject.id = this.Id;                                                                if (this.Status.HasValue)
                {                                                                                           schemaObject.status = this.Status.Value;
                                                                                                            schemaObject.statusSpecified = true;                            }
                else
                {                                                                                           schemaObject.statusSpecified = false;                            }
                                                                                                                // Plain values such as name, type, href and AnyAttr
                                                                                                                // are copied as they are, nulls included.
                                                                                                                schemaObject.name = this.Name;                                                      schemaObject.type = this.Type;                                                      schemaObject.href = this.Href;                                                      schemaObject.AnyAttr = this.AnyAttr;                                                if (this.VCloudExtension != null)
                {                                                                                           schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                                                                                                            for (int i = 0; i < this.VCloudExtension.Length; i++)
                                                                                                            {                                                                               schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();}}
                                                                                                            if (this.Link != null)
                {                                                                                           schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                                                                                                            for (int i = 0; i < this.Link.Length; i++)
                                                                                                            {                                                                               schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();}}
                                                                                                            // Each nested view below is converted only when
                                                                                                            // non-null. A null view leaves the matching schema
                                                                                                            // field at its default instead of throwing.
                                                                                                            schemaObject.Description = this.Description;                                        if (this.Tasks != null)
                                                                                                            {                                                                               schemaObject.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)Tasks.GetSchemaObject();}          if (this.ComputeCapacity != null)
                                                                                                            {                                                                               schemaObject.ComputeCapacity = (EvteTo.VimAutomation.Cloud.Schema.RootComputeCapacityType)this.ComputeCapacity.GetSchemaObject();}                    if (this.StorageCapacity != null)
                                                                                                            {                                                                               schemaObject.StorageCapacity = (EvteTo.VimAutomation.Cloud.Schema.ProviderVdcCapacityType)this.StorageCapacity.GetSchemaObject();}                              if (this.AvailableNetworks != null)
                                                                                                            {                                                                               schemaObject.AvailableNetworks = (EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType)this.AvailableNetworks.GetSchemaObject();}                  if (this.Capabilities != null)
                                                                                                            {                                                                               schemaObject.Capabilities = (EvteTo.VimAutomation.Cloud.Schema.CapabilitiesType)this.Capabilities.GetSchemaObject();}                                  if (this.Vdcs != null)
                                                                                                            {                                                                               schemaObject.Vdcs = (EvteTo.VimAutomation.Cloud.Schema.VdcsType)this.Vdcs.GetSchemaObject();}                                                        if (this.IsEnabled.HasValue)
                {                                                                                           schemaObject.IsEnabled = this.IsEnabled.Value;
                                                                                                            // IsEnabled uses the same pattern as Status:
                                                                                                            // IsEnabledSpecified is true only when the nullable
                                                                                                            // value is present.
                                                                                                            schemaObject.IsEnabledSpecified = true;                         }
                else
                {                                                                                           schemaObject.IsEnabledSpecified = false;                         }
                                                                                                                // A VimObjectRefs view converts to a plain array of
                                                                                                                // VimObjectRefType rather than a wrapper type, hence
                                                                                                                // the array cast.
                                                                                                                if (this.NetworkPoolReferences != null)
                                                                                                            {                                                                               schemaObject.NetworkPoolReferences = (EvteTo.VimAutomation.Cloud.Schema.NetworkPoolReferencesType)this.NetworkPoolReferences.GetSchemaObject();}if (this.DataStoreRefs != null)
                                                                                                            {                                                                               schemaObject.DataStoreRefs = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType[])this.DataStoreRefs.GetSchemaObject();}                                    if (this.ResourcePoolRefs != null)
                                                                                                            {                                                                               schemaObject.ResourcePoolRefs = (EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType[])this.ResourcePoolRefs.GetSchemaObject();}                    if (this.VimServer != null)
                {                                                                                           schemaObject.VimServer = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.VimServer.Length];
                                                                                                            // The new array has the same length as VimServer.
                                                                                                            // Example: two references produce a two-element
                                                                                                            // ReferenceType array in the same order.
                                                                                                            for (int i = 0; i < this.VimServer.Length; i++)
                                                                                                            {                                                                               schemaObject.VimServer[i] = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)this.VimServer[i].GetSchemaObject();}}
                                                                                                            // HighestSupportedHardwareVersion is copied even
                                                                                                            // when null, and the finished object is returned.
                                                                                                            if (this.HostReferences != null)
                                                                                                            {                                                                               schemaObject.HostReferences = (EvteTo.VimAutomation.Cloud.Schema.VELLATROHostReferencesType)this.HostReferences.GetSchemaObject();}                        schemaObject.HighestSupportedHardwareVersion = this.HighestSupportedHardwareVersion;                    return schemaObject;
		}
		
        /// <summary>
        /// Re-reads this resource with a GET to GetHref(). The fields are replaced only after the
        /// request succeeds. If the request fails, the converted exception is thrown before
        /// PopulateFromSchemaObject runs, so the current values remain.
        /// </summary>
        public override void UpdateViewData()
        {                                                                                                           EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType schemaObject = null;

                                                                                                                    try                                                                 {                                                                                                           schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType>(this.GetHref());                    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    this.PopulateFromSchemaObject(schemaObject, Client);
        }

        /// <summary>
        /// The {id} placeholder is filled from this object's identity. The action URIs below use
        /// the same prefix with /action/... appended.
        /// </summary>
        protected internal override string GetRetrievalMetaUri()
        {
            return "/admin/extension/providervdc/{id}";
        }

		/// <summary>
		/// Sends DELETE to Href with an Accept header for TaskType and reads the body as a
		/// TaskType. The server's task is returned wrapped, without waiting for it.
		/// </summary>
		public Task Delete_Task()
		{																													                        var acceptHeaderRequestCallback = new Spring.Rest.Client.Support.AcceptHeaderRequestCallback(typeof(EvteTo.VimAutomation.Cloud.Schema.TaskType), this.Client.RestClient.MessageConverters);
                                                                                                                    var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Client.RestClient.MessageConverters);

                                                                                                                    EvteTo.VimAutomation.Cloud.Schema.TaskType schemaObject = null;

                                                                                                                    try                                                                 {                                                                                                           schemaObject = this.Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Href, Spring.Http.HttpMethod.DELETE, acceptHeaderRequestCallback, responseExtractor);                                                                                                                    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    // The Task view is built from whatever the response
                                                                                                                    // extractor produced, with this object's client.
                                                                                                                    return new Task(schemaObject, this.Client);
		}
		
		/// <summary>
		/// Blocking form of Delete_Task: it calls Wait on the returned task before returning.
		/// </summary>
		public void Delete()
		{																													                        var task =  this.Delete_Task();
                                                                                                                    task.Wait();                                                        		        }
		
		/// <summary>
		/// Serializes the current properties, lets BeforeUpdateServerData adjust the schema object,
		/// and then PUTs it to Href. The server's reply is returned as a new VELLATROProviderVdc.
		/// This instance is not refreshed, so callers should use the returned object for the
		/// updated state.
		/// </summary>
		public VELLATROProviderVdc UpdateServerData()
        {                                                                                                           var schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType)this.GetSchemaObject();
                                                                                                                    // Called after GetSchemaObject and before the
                                                                                                                    // request callback is built, so any change the hook
                                                                                                                    // makes to schemaObject is included in the body that
                                                                                                                    // is sent.
                                                                                                                    this.BeforeUpdateServerData(schemaObject);
																													                        var httpEntityRequestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType), this.Client.RestClient.MessageConverters);
                                                                                                                    var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType>(this.Client.RestClient.MessageConverters);

                                                                                                                    EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType response = null;

                                                                                                                    try
                                                                                                                    {                                                                                                           response = this.Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.VELLATROProviderVdcType>(this.Href, Spring.Http.HttpMethod.PUT, httpEntityRequestCallback, responseExtractor);
                                                                                                                    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    // Uses the internal constructor, which fills every
                                                                                                                    // field from the PUT response.
                                                                                                                    return new VELLATROProviderVdc(response, Client);
        }
		
		/// <summary>
		/// Builds the URL by appending /resourcePools to Href and fetches it through
		/// Client.GetView. The cast to VELLATROProviderVdcResourcePoolSet sits inside the try, so a
		/// result of another type also surfaces through ExceptionUtil.ConvertException.
		/// </summary>
		public virtual VELLATROProviderVdcResourcePoolSet GetResourcePools()
		{																													                        var href = Util.CommonUtils.BuildUrl(this.Href, "/resourcePools");                  																												                        try                                                                 {                                                                                   return (VELLATROProviderVdcResourcePoolSet) Client.GetView(href);                    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }
		}
		
		/// <summary>
		/// POSTs an empty (null) body to the disable action URI composed from the client's base
		/// address, Href and the template. Nothing is read from the reply.
		/// </summary>
		public virtual void Disable()
		{																													                        var request = (object)null;                                                         																										                                                                                                      var href = Util.CommonUtils.ComposeOperationHref (Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/providervdc/{id}/action/disable");
																													                        try                                                                 {                                                                                                           Client.RestClient.PostForMessage(href, request);                        }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }
		}
		
		/// <summary>
		/// Same request shape as Disable, but sent to the enable action.
		/// </summary>
		public virtual void Enable()
		{																													                        var request = (object)null;                                                         																										                                                                                                      var href = Util.CommonUtils.ComposeOperationHref (Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/providervdc/{id}/action/enable");
																													                        try                                                                 {                                                                                                           Client.RestClient.PostForMessage(href, request);                        }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }
		}
		
		/// <summary>
		/// Builds the update request from loose arguments. References in deleteItem and
		/// VimObjectRefs in addItem are converted array-wise, name and description are copied, and
		/// the request is POSTed to the updateResourcePools action. The server's TaskType reply is
		/// returned as a Task without waiting.
		/// </summary>
		public virtual Task UpdateResourcePools_Task(Reference[] deleteItem, VimObjectRef[] addItem, string name, string description)
		{																													                        var request = new EvteTo.VimAutomation.Cloud.Schema.UpdateResourcePoolSetParamsType();
                                                                                                                    // Each input array is converted to its schema
                                                                                                                    // element type through CommonUtils, so both lists
                                                                                                                    // are sent in the wire format the action expects.
                                                                                                                    request.DeleteItem = Views.Util.CommonUtils.ConvertArrayToSchemaObject<Reference, EvteTo.VimAutomation.Cloud.Schema.ReferenceType>(deleteItem);
                                                                                                                    request.AddItem = Views.Util.CommonUtils.ConvertArrayToSchemaObject<VimObjectRef, EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType>(addItem);                                                        request.name = name;                                                                                request.Description = description;                                                                                                                                                  var href = Util.CommonUtils.ComposeOperationHref (Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/providervdc/{id}/action/updateResourcePools");
																													                        EvteTo.VimAutomation.Cloud.Schema.TaskType result = null;

                                                                                                                    try                                                                 {                                                                                                           result = Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.TaskType>(href, request);    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    return new Task(result, this.Client);
		}

        /// <summary>
        /// Blocking form of the four-argument UpdateResourcePools_Task: it waits on the returned
        /// task before returning.
        /// </summary>
        public void UpdateResourcePools(Reference[] deleteItem, VimObjectRef[] addItem, string name, string description)
        {                                                                                                           var task = this.UpdateResourcePools_Task(deleteItem, addItem, name, description);
                                                                                                                    task.Wait();                                                        }

        /// <summary>
        /// Takes a prepared UpdateResourcePoolSetParams view, converts it as a whole, and POSTs it
        /// to the same action URI as the other overload, returning the resulting Task.
        /// </summary>
        public virtual Task UpdateResourcePools_Task(UpdateResourcePoolSetParams updateResourcePoolSetParams)
		{																													                        var request = Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<EvteTo.VimAutomation.Cloud.Schema.UpdateResourcePoolSetParamsType>(updateResourcePoolSetParams);	        																										                                                                                                      var href = Util.CommonUtils.ComposeOperationHref (Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/extension/providervdc/{id}/action/updateResourcePools");
																													                        EvteTo.VimAutomation.Cloud.Schema.TaskType result = null;

                                                                                                                    try                                                                 {                                                                                                           result = Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.TaskType>(href, request);    }
                                                                                                                    catch(Exception e)
                                                                                                                    {                                                                                   throw ExceptionUtil.ConvertException(e, Client);                            }

                                                                                                                    return new Task(result, this.Client);
		}
		#endregion
	}
}

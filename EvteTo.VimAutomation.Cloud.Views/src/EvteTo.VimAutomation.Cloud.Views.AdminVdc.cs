namespace EvteTo.VimAutomation.Cloud.Views
{
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Spring.Rest.CodeGen", "3.0.8.0")]
    public class AdminVdc : EvteTo.VimAutomation.Cloud.Views.Vdc
    {
        private System.Nullable<double> _resourceGuaranteedMemory;
        
        private System.Nullable<double> _resourceGuaranteedCpu;
        
        private System.Nullable<long> _vCpuInMhz;
        
        private System.Nullable<bool> _isThinProvision;
        
        private EvteTo.VimAutomation.Cloud.Views.Reference _networkPoolReference;
        
        private EvteTo.VimAutomation.Cloud.Views.Reference _providerVdcReference;
        
        private System.Nullable<bool> _usesFastProvisioning;
        
        internal AdminVdc(EvteTo.VimAutomation.Cloud.Schema.AdminVdcType schemaObject, EvteTo.VimAutomation.Cloud.Views.CloudClient client) : 
                base(schemaObject, client)
        {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        internal override void PopulateFromSchemaObject(object schemaObjectData, EvteTo.VimAutomation.Cloud.Views.CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.AdminVdcType dataObject = ((EvteTo.VimAutomation.Cloud.Schema.AdminVdcType)(schemaObjectData));
            if (dataObject.ResourceGuaranteedMemorySpecified)
            {
                this._resourceGuaranteedMemory = new System.Nullable<double>(dataObject.ResourceGuaranteedMemory);
            }
            if (dataObject.ResourceGuaranteedCpuSpecified)
            {
                this._resourceGuaranteedCpu = new System.Nullable<double>(dataObject.ResourceGuaranteedCpu);
            }
            if (dataObject.VCpuInMhzSpecified)
            {
                this._vCpuInMhz = new System.Nullable<long>(dataObject.VCpuInMhz);
            }
            if (dataObject.IsThinProvisionSpecified)
            {
                this._isThinProvision = new System.Nullable<bool>(dataObject.IsThinProvision);
            }
            this._networkPoolReference = EvteTo.VimAutomation.Cloud.Views.SchemaConvertable.ConvertFromSchemaObject<Reference>(dataObject.NetworkPoolReference, client);
            this._providerVdcReference = EvteTo.VimAutomation.Cloud.Views.SchemaConvertable.ConvertFromSchemaObject<Reference>(dataObject.ProviderVdcReference, client);
            if (dataObject.UsesFastProvisioningSpecified)
            {
                this._usesFastProvisioning = new System.Nullable<bool>(dataObject.UsesFastProvisioning);
            }
            this.AfterUpdateFromServer();
        }
        
        public AdminVdc(string href, EvteTo.VimAutomation.Cloud.Views.CloudClient client) : 
                base(href, client)
        {
        }
        
        public AdminVdc()
        {
        }
        
        /// <summary>
        /// The amount of memory a consumer expects to always have.
        /// </summary>
        public System.Nullable<double> ResourceGuaranteedMemory
        {
            get
            {
                return this._resourceGuaranteedMemory;
            }
            set
            {
                this._resourceGuaranteedMemory = value;
            }
        }
        
        /// <summary>
        /// The amount of CPU a consumer expects to always have.
        /// </summary>
        public System.Nullable<double> ResourceGuaranteedCpu
        {
            get
            {
                return this._resourceGuaranteedCpu;
            }
            set
            {
                this._resourceGuaranteedCpu = value;
            }
        }
        
        /// <summary>
        /// The speed for a virtual CPU in megahertz.
        /// </summary>
        public System.Nullable<long> VCpuInMhz
        {
            get
            {
                return this._vCpuInMhz;
            }
            set
            {
                this._vCpuInMhz = value;
            }
        }
        
        public System.Nullable<bool> IsThinProvision
        {
            get
            {
                return this._isThinProvision;
            }
            set
            {
                this._isThinProvision = value;
            }
        }
        
        public EvteTo.VimAutomation.Cloud.Views.Reference NetworkPoolReference
        {
            get
            {
                return this._networkPoolReference;
            }
            set
            {
                this._networkPoolReference = value;
            }
        }
        
        public EvteTo.VimAutomation.Cloud.Views.Reference ProviderVdcReference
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
        /// Boolean to state whether this vDC uses fast provisioning.
        /// </summary>
        public System.Nullable<bool> UsesFastProvisioning
        {
            get
            {
                return this._usesFastProvisioning;
            }
            set
            {
                this._usesFastProvisioning = value;
            }
        }
        
        /// <returns>
        /// Generated schema type instance.
        /// </returns>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.AdminVdcType dataObject = new EvteTo.VimAutomation.Cloud.Schema.AdminVdcType();
            dataObject.id = this.Id;
            if ((this.Status != null))
            {
                dataObject.status = this.Status.Value;
                dataObject.statusSpecified = true;
            }
            else
            {
                dataObject.statusSpecified = false;
            }
            dataObject.name = this.Name;
            dataObject.type = this.Type;
            dataObject.href = this.Href;
            dataObject.AnyAttr = this.AnyAttr;
            if ((this.VCloudExtension != null))
            {
                dataObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; (i < this.VCloudExtension.Length); i = (i + 1))
                {
                    dataObject.VCloudExtension[i] = ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject()));
                }
            }
            if ((this.Link != null))
            {
                dataObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; (i < this.Link.Length); i = (i + 1))
                {
                    dataObject.Link[i] = ((EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject()));
                }
            }
            dataObject.Description = this.Description;
            if ((this.Tasks != null))
            {
                dataObject.Tasks = ((EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)(this.Tasks.GetSchemaObject()));
            }
            dataObject.AllocationModel = this.AllocationModel;
            if ((this.StorageCapacity != null))
            {
                dataObject.StorageCapacity = ((EvteTo.VimAutomation.Cloud.Schema.CapacityWithUsageType)(this.StorageCapacity.GetSchemaObject()));
            }
            if ((this.ComputeCapacity != null))
            {
                dataObject.ComputeCapacity = ((EvteTo.VimAutomation.Cloud.Schema.ComputeCapacityType)(this.ComputeCapacity.GetSchemaObject()));
            }
            if ((this.ResourceEntities != null))
            {
                dataObject.ResourceEntities = ((EvteTo.VimAutomation.Cloud.Schema.ResourceEntitiesType)(this.ResourceEntities.GetSchemaObject()));
            }
            if ((this.AvailableNetworks != null))
            {
                dataObject.AvailableNetworks = ((EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType)(this.AvailableNetworks.GetSchemaObject()));
            }
            if ((this.Capabilities != null))
            {
                dataObject.Capabilities = ((EvteTo.VimAutomation.Cloud.Schema.CapabilitiesType)(this.Capabilities.GetSchemaObject()));
            }
            dataObject.NicQuota = this.NicQuota;
            dataObject.NetworkQuota = this.NetworkQuota;
            if ((this.VmQuota != null))
            {
                dataObject.VmQuota = this.VmQuota.Value;
                dataObject.VmQuotaSpecified = true;
            }
            else
            {
                dataObject.VmQuotaSpecified = false;
            }
            if ((this.IsEnabled != null))
            {
                dataObject.IsEnabled = this.IsEnabled.Value;
                dataObject.IsEnabledSpecified = true;
            }
            else
            {
                dataObject.IsEnabledSpecified = false;
            }
            if ((this.ResourceGuaranteedMemory != null))
            {
                dataObject.ResourceGuaranteedMemory = this.ResourceGuaranteedMemory.Value;
                dataObject.ResourceGuaranteedMemorySpecified = true;
            }
            else
            {
                dataObject.ResourceGuaranteedMemorySpecified = false;
            }
            if ((this.ResourceGuaranteedCpu != null))
            {
                dataObject.ResourceGuaranteedCpu = this.ResourceGuaranteedCpu.Value;
                dataObject.ResourceGuaranteedCpuSpecified = true;
            }
            else
            {
                dataObject.ResourceGuaranteedCpuSpecified = false;
            }
            if ((this.VCpuInMhz != null))
            {
                dataObject.VCpuInMhz = this.VCpuInMhz.Value;
                dataObject.VCpuInMhzSpecified = true;
            }
            else
            {
                dataObject.VCpuInMhzSpecified = false;
            }
            if ((this.IsThinProvision != null))
            {
                dataObject.IsThinProvision = this.IsThinProvision.Value;
                dataObject.IsThinProvisionSpecified = true;
            }
            else
            {
                dataObject.IsThinProvisionSpecified = false;
            }
            if ((this.NetworkPoolReference != null))
            {
                dataObject.NetworkPoolReference = ((EvteTo.VimAutomation.Cloud.Schema.ReferenceType)(this.NetworkPoolReference.GetSchemaObject()));
            }
            if ((this.ProviderVdcReference != null))
            {
                dataObject.ProviderVdcReference = ((EvteTo.VimAutomation.Cloud.Schema.ReferenceType)(this.ProviderVdcReference.GetSchemaObject()));
            }
            if ((this.UsesFastProvisioning != null))
            {
                dataObject.UsesFastProvisioning = this.UsesFastProvisioning.Value;
                dataObject.UsesFastProvisioningSpecified = true;
            }
            else
            {
                dataObject.UsesFastProvisioningSpecified = false;
            }
            return dataObject;
        }
        
        public override void UpdateViewData()
        {
            EvteTo.VimAutomation.Cloud.Schema.AdminVdcType schemaObject;
            try
            {
                schemaObject = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.AdminVdcType>(this.GetHref(), new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            this.PopulateFromSchemaObject(schemaObject, this.Client);
        }
        
        protected internal override string GetRetrievalMetaUri()
        {
            return "/admin/vdc/{id}";
        }
        
        public virtual EvteTo.VimAutomation.Cloud.Views.Task CreateMetadata_Task(EvteTo.VimAutomation.Cloud.Views.Metadata metadata)
        {
            EvteTo.VimAutomation.Cloud.Schema.MetadataType requestBody = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<EvteTo.VimAutomation.Cloud.Schema.MetadataType>(metadata);
            EvteTo.VimAutomation.Cloud.Schema.TaskType schemaObject;
            string href = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/vdc/{id}/metadata");
            try
            {
                schemaObject = this.Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.TaskType>(href, requestBody, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task returnObject = new EvteTo.VimAutomation.Cloud.Views.Task(schemaObject, this.Client);
            return returnObject;
        }
        
        public void CreateMetadata(EvteTo.VimAutomation.Cloud.Views.Metadata metadata)
        {
            EvteTo.VimAutomation.Cloud.Views.Task task = this.CreateMetadata_Task(metadata);
            task.Wait();
        }
        
        public EvteTo.VimAutomation.Cloud.Views.Task Delete_Task()
        {
            System.Type parameterizedType = typeof(EvteTo.VimAutomation.Cloud.Schema.TaskType);
            Spring.Rest.Client.Support.AcceptHeaderRequestCallback requestCallback = new Spring.Rest.Client.Support.AcceptHeaderRequestCallback(parameterizedType, this.Client.RestClient.MessageConverters);
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Client.RestClient.MessageConverters);
            EvteTo.VimAutomation.Cloud.Schema.TaskType schemaObject;
            try
            {
                schemaObject = this.Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Href, Spring.Http.HttpMethod.DELETE, requestCallback, responseExtractor, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task returnObject = new EvteTo.VimAutomation.Cloud.Views.Task(schemaObject, this.Client);
            return returnObject;
        }
        
        public void Delete()
        {
            EvteTo.VimAutomation.Cloud.Views.Task task = this.Delete_Task();
            task.Wait();
        }
        
        public EvteTo.VimAutomation.Cloud.Views.Task UpdateServerData_Task()
        {
            EvteTo.VimAutomation.Cloud.Schema.AdminVdcType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.AdminVdcType)(this.GetSchemaObject()));
            this.BeforeUpdateServerData(schemaObject);
            System.Type parameterizedType = typeof(EvteTo.VimAutomation.Cloud.Schema.AdminVdcType);
            Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, parameterizedType, this.Client.RestClient.MessageConverters);
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Client.RestClient.MessageConverters);
            EvteTo.VimAutomation.Cloud.Schema.TaskType newSchemaObject;
            try
            {
                newSchemaObject = this.Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.TaskType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
            EvteTo.VimAutomation.Cloud.Views.Task returnObject = new EvteTo.VimAutomation.Cloud.Views.Task(newSchemaObject, this.Client);
            return returnObject;
        }
        
        public void UpdateServerData()
        {
            EvteTo.VimAutomation.Cloud.Views.Task task = this.UpdateServerData_Task();
            task.Wait();
        }
        
        public virtual EvteTo.VimAutomation.Cloud.Views.Metadata GetMetadata()
        {
            string href = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.BuildUrl(this.Href, "/metadata");
            try
            {
                return ((Metadata)(this.Client.GetView(href)));
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
        }
        
        public virtual void Disable()
        {
            object requestBody = null;
            string href = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/vdc/{id}/action/disable");
            Spring.Http.HttpResponseMessage httpResponseMessage;
            try
            {
                httpResponseMessage = this.Client.RestClient.PostForMessage(href, requestBody, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
        }
        
        public virtual void Enable()
        {
            object requestBody = null;
            string href = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/vdc/{id}/action/enable");
            Spring.Http.HttpResponseMessage httpResponseMessage;
            try
            {
                httpResponseMessage = this.Client.RestClient.PostForMessage(href, requestBody, new object[0]);
            }
            catch (System.Exception ex)
            {
                throw EvteTo.VimAutomation.Cloud.Views.ExceptionUtil.ConvertException(ex, this.Client);
            }
        }
    }
}

/*
 * Wraps a vApp template of a cloud REST API as an editable view, using the same round trip as the
 * media view. PopulateFromSchemaObject copies a VAppTemplateType from the server into fields,
 * GetSchemaObject rebuilds one for PUT, and UpdateViewData refreshes by GET. Sub-resources are
 * read by appending a path segment to Href and passing it to Client.GetView. Actions such as
 * consolidate, the download toggles and relocate are posted to addresses composed from the
 * client's base URI and a /vAppTemplate/{id}/... template. Calls that return a Task wrap the
 * server's TaskType, and their blocking twins call Wait on it.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.ViCore.Types.V1;
using EvteTo.VimAutomation.ViCore.Util10;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class VAppTemplate : ResourceEntity
    {
        #region Public Properties

        /// <summary>
        /// Nullable because the schema reports this flag only when ovfDescriptorUploadedSpecified
        /// is set; null means the server did not report it.
        /// </summary>
        private System.Nullable<bool> _ovfDescriptorUploaded;
        public System.Nullable<bool> OvfDescriptorUploaded
        {
            get { return this._ovfDescriptorUploaded; }
            set { this._ovfDescriptorUploaded = value; }
        }

        private bool _goldMaster;
        public bool GoldMaster
        {
            get { return _goldMaster; }
            set { _goldMaster = value; }
        }

        private Owner _owner;
        public Owner Owner
        {
            get { return this._owner; }
            set { this._owner = value; }
        }

        private VAppTemplateChildren _children;
        public VAppTemplateChildren Children
        {
            get { return this._children; }
            set { this._children = value; }
        }

        /// <summary>
        /// Holds the template's OVF sections, mapped one to one and in order from the schema's
        /// Items array.
        /// </summary>
        private OvfEnvelopeSection[] _section;
        public OvfEnvelopeSection[] Section
        {
            get { return this._section; }
            set { this._section = value; }
        }

        private string _vAppScopedLocalId;
        public string VAppScopedLocalId
        {
            get { return this._vAppScopedLocalId; }
            set { this._vAppScopedLocalId = value; }
        }
        #endregion Public Properties

        #region Schema Handling Methods
        /// <summary>
        /// Sets Owner.Href from this template's Href and the segment owner when the server gave an
        /// owner without a link. It is skipped when Owner is null, already linked, or this view has
        /// no Href.
        /// </summary>
        internal void AfterUpdateFromServer()
        {
            #region owner
            if (Owner != null && string.IsNullOrEmpty(Owner.Href) && !string.IsNullOrEmpty(this.Href))
            {
                Owner.Href = CommonUtils.BuildUrl(Href, "owner");
            }
            #endregion
        }
        #endregion

        #region Generated Code

        #region Constructors
        /// <summary>
        /// Builds from a server response: the base receives the schema object and
        /// PopulateFromSchemaObject fills the template fields.
        /// </summary>
        internal VAppTemplate(VAppTemplateType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Base fields come first and the cast after, so a wrong schema type throws
        /// InvalidCastException once the base part is written. AfterUpdateFromServer must stay last
        /// because it reads the new Owner.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            VAppTemplateType schemaObject = (VAppTemplateType)schemaObjectData;

            // When the flag is absent the field is not touched, so a value from an earlier
            // populate remains, and a newly built view keeps null.
            if (schemaObject.ovfDescriptorUploadedSpecified)
            {
                this._ovfDescriptorUploaded = schemaObject.ovfDescriptorUploaded;
            }
            
            this._goldMaster = schemaObject.goldMaster;
            this._owner = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Owner>(schemaObject.Owner, client);
            this._children = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.VAppTemplateChildren>(schemaObject.Children, client);
            
            // A null Items likewise leaves the previous Section array in place. Otherwise a new
            // array of equal length is filled index by index; for example, three Items give
            // Section[0], Section[1] and Section[2] in the same order.
            if (schemaObject.Items != null)
            {
                _section = new EvteTo.VimAutomation.Cloud.Views.OvfEnvelopeSection[schemaObject.Items.Length];
                for (int i = 0 ; i < schemaObject.Items.Length;i++)
                {
                    _section[i] = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.OvfEnvelopeSection>(schemaObject.Items[i], client);
                }
            }
            
            this._vAppScopedLocalId = schemaObject.VAppScopedLocalId;
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates a view from a link alone; the template's own fields are not filled here.
        /// </summary>
        public VAppTemplate(string href, CloudClient client)
            : base(href, client)
        {
        }

        public VAppTemplate() : base()
        {
        }
        #endregion


        #region Schema Handling Methods
        /// <summary>
        /// Rebuilds a VAppTemplateType from the current values so that a PUT carries local edits,
        /// and nested views convert themselves through their own GetSchemaObject.
        /// </summary>
        internal override object GetSchemaObject()
        {
            VAppTemplateType schemaObjectData = new VAppTemplateType();
            schemaObjectData.id = this.Id;
            if (this.Status != null)
            {
                schemaObjectData.status = this.Status.Value;
                schemaObjectData.statusSpecified = true;
            }
            else
            {
                schemaObjectData.statusSpecified = false;
            }
            schemaObjectData.name = this.Name;
            // The Specified flags carry nullability: a null OvfDescriptorUploaded sets the flag
            // false instead of sending false.
            if (this.OvfDescriptorUploaded != null)
            {
                schemaObjectData.ovfDescriptorUploaded = this.OvfDescriptorUploaded.Value;
                schemaObjectData.ovfDescriptorUploadedSpecified = true;
            }
            else
            {
                schemaObjectData.ovfDescriptorUploadedSpecified = false;
            }
            schemaObjectData.type = this.Type;
            // GoldMaster is a plain bool and is always sent, false when never set.
            schemaObjectData.goldMaster = this.GoldMaster;
            schemaObjectData.href = this.Href;
            schemaObjectData.AnyAttr = this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObjectData.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0;i < this.VCloudExtension.Length;i++) {
                    schemaObjectData.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                schemaObjectData.Link = new LinkType[this.Link.Length];
                for (int i = 0;i < this.Link.Length;i++) {
                    schemaObjectData.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }
            schemaObjectData.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObjectData.Tasks = (TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            if (this.Files != null)
            {
                schemaObjectData.Files = (FilesListType)this.Files.GetSchemaObject();
            }
            if (this.Owner != null)
            {
                schemaObjectData.Owner = (OwnerType)this.Owner.GetSchemaObject();
            }
            if (this.Children != null)
            {
                schemaObjectData.Children = (VAppTemplateChildrenType)this.Children.GetSchemaObject();
            }
            // Section goes back out as Items, each element cast to Section_Type. Every element
            // must be non-null, and a null Section leaves Items unset.
            if (this.Section != null)
            {
                schemaObjectData.Items = new Section_Type[this.Section.Length];
                for (int i = 0;i < this.Section.Length;i++) {
                    schemaObjectData.Items[i] = (Section_Type)this.Section[i].GetSchemaObject();
                }
            }
            schemaObjectData.VAppScopedLocalId = this.VAppScopedLocalId;

            return schemaObjectData;
        }
        #endregion

        #region Updating Server Data
        /// <summary>
        /// A failed GET is converted by ExceptionUtil and leaves the fields as they were, because
        /// repopulation happens only after the response arrives.
        /// </summary>
        public override void UpdateViewData()
        {
            VAppTemplateType schemaObject;
            try
            {
                schemaObject = Client.RestClient.GetForObject<VAppTemplateType>(GetHref());
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            PopulateFromSchemaObject(schemaObject, Client);
        }
        #endregion

        #region Operations

        /// <summary>
        /// Posts to the address built from the base URI, this Href and the
        /// /vAppTemplate/{id}/metadata template, and returns the server task without waiting.
        /// </summary>
        public virtual Task CreateMetadata_Task(Metadata metadata)
        {
            MetadataType metadataSchema = CommonUtils.ConvertSingleObjectToSchemaObject<MetadataType>(metadata);
            TaskType result;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vAppTemplate/{id}/metadata");
            try
            {
                result = Client.RestClient.PostForObject<TaskType>(href, metadataSchema);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            Task task = new Task(result, this.Client);
            return task;
        }

        public void CreateMetadata(Metadata metadata)
        {
			Task task = CreateMetadata_Task(metadata);
			task.Wait();
		}

        /// <summary>
        /// delete an existing vapp template
        /// </summary>
        public Task Delete_Task()
        {
            // DELETE carries no body, so only an Accept header callback for TaskType is needed,
            // and the extractor parses the reply with the same converters.
            Spring.Rest.Client.Support.AcceptHeaderRequestCallback requestCallback = new Spring.Rest.Client.Support.AcceptHeaderRequestCallback(typeof(TaskType), this.Client.RestClient.MessageConverters);
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType>(this.Client.RestClient.MessageConverters);
            TaskType result;
            try
            {
                result = Client.RestClient.Execute<TaskType>(Href, Spring.Http.HttpMethod.DELETE, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            Task task = new Task(result, this.Client);
            return task;
        }

        public void Delete()
        {
            Task task = Delete_Task();
			task.Wait();
		}

        public Task UpdateServerData_Task()
        {
            // The whole current state is serialized. BeforeUpdateServerData sees the schema object
            // before the request callback wraps it, so its changes reach the PUT body. The reply
            // is a TaskType, and this view is not refreshed from it.
            VAppTemplateType schemaObject = (VAppTemplateType)GetSchemaObject();
            BeforeUpdateServerData(schemaObject);
            Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, typeof(VAppTemplateType), Client.RestClient.MessageConverters);
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType> responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<TaskType>(Client.RestClient.MessageConverters);
            TaskType schemaObjectAfresh;
            try
            {
                schemaObjectAfresh = Client.RestClient.Execute<TaskType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
            Task result = new Task(schemaObjectAfresh, Client);
            return result;
        }
        public void UpdateServerData()
        {
            Task task = UpdateServerData_Task();
            task.Wait();
        }

        #endregion

        #region View related methods
        /// <summary>
        /// Each getter in this region except GetOvf has the same shape: append a segment to Href,
        /// fetch the result with Client.GetView and cast it. The cast is inside the try, so a view
        /// of an unexpected type also leaves through ExceptionUtil.ConvertException.
        /// </summary>
        public virtual CustomizationSection GetCustomizationSection()
        {
            string href = CommonUtils.BuildUrl(Href, "/customizationSection");
            try
            {
                return (CustomizationSection)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        public virtual GuestCustomizationSection GetGuestCustomizationSection()
        {
            string href = CommonUtils.BuildUrl(Href, "/guestCustomizationSection");
            try
            {
                return (GuestCustomizationSection)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        public virtual LeaseSettingsSection GetLeaseSettingsSection()
        {
            string href = CommonUtils.BuildUrl(Href, "/leaseSettingsSection");
            try
            {
                return (LeaseSettingsSection)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        public virtual Metadata GetMetadata()
        {
            string href = CommonUtils.BuildUrl(Href, "/metadata");
            try
            {
                return (Metadata)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        public virtual NetworkConfigSection GetNetworkConfigSection()
        {
            string href = CommonUtils.BuildUrl(Href, "/networkConfigSection");
            try
            {
                return (NetworkConfigSection)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        public virtual NetworkConnectionSection GetNetworkConnectionSection()
        {
            string href = CommonUtils.BuildUrl(Href, "/networkConnectionSection");
            try
            {
                return (NetworkConnectionSection)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }


        /// <summary>
        /// The network section comes back as an OvfNetworkSection view.
        /// </summary>
        public virtual OvfNetworkSection GetNetworkSection()
        {
            string href = CommonUtils.BuildUrl(Href, "/networkSection");
            try
            {
                return (OvfNetworkSection)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }


        /// <summary>
        /// Unlike the other getters, this skips GetView and returns the OVF body as a raw string
        /// through GetForObject&lt;string&gt;.
        /// </summary>
        public virtual string GetOvf()
        {
            string href = CommonUtils.BuildUrl(Href, "/ovf");
            try
            {
                return Client.RestClient.GetForObject<string>(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        /// <summary>
        /// Fetches the owner from the server; the Owner property holds only what the last populate
        /// stored.
        /// </summary>
        public virtual Owner GetOwner()
        {
            string href = CommonUtils.BuildUrl(Href, "/owner");
            try
            {
                return (Owner)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }

        public virtual ProductSectionList GetProductSections()
        {
            string href = CommonUtils.BuildUrl(Href, "/productSections");
            try
            {
                return (ProductSectionList)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        

        /// <summary>
        /// The shadow VMs come back as a References view.
        /// </summary>
        public virtual References GetShadowVms()
        {
            string href = CommonUtils.BuildUrl(Href, "/shadowVms");
            try
            {
                return (References)Client.GetView(href);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                 throw ExceptionUtil.ConvertException(ex, Client);
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Posts an empty body, since data is null, to the consolidate action and returns the
        /// server's task without waiting; Consolidate waits on it.
        /// </summary>
        public virtual Task Consolidate_Task()
        {
            object data = null;

            TaskType result;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vAppTemplate/{id}/action/consolidate");
            try
            {
                result = Client.RestClient.PostForObject<TaskType>(href, data);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }

            return new Task(result, Client);
        }

        public void Consolidate()
        {
            Task task = Consolidate_Task();
			task.Wait();
		}

        /// <summary>
        /// Posts an empty body to disableDownload through PostForMessage, so no task is read back.
        /// Failures are converted by ExceptionUtil like the other actions.
        /// </summary>
        public virtual void DisableDownload()
        {
            object data = null;

            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vAppTemplate/{id}/action/disableDownload");
            try
            {
                Client.RestClient.PostForMessage(href, data);
            }
#pragma warning disable CC_ANALYSIS_SUPPRESS
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }

        }

        /// <summary>
        /// Posts an empty body to enableDownload and returns the server task, and EnableDownload
        /// waits on it.
        /// </summary>
        public virtual Task EnableDownload_Task()
        {
            object data = null;

            TaskType result;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vAppTemplate/{id}/action/enableDownload");
            try
            {
                result = Client.RestClient.PostForObject<TaskType>(href, data);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }

            return new Task(result, Client);
        }

        /// <summary>
        /// enables upload/download access to an OVF descriptor.
        /// </summary>
        public void EnableDownload()
        {
            Task task = EnableDownload_Task();
            task.Wait();
        }

        /// <summary>
        /// Sends a RelocateParamsType in which only Datastore is set here, converted from the given
        /// reference, to the relocate action.
        /// </summary>
        public virtual Task Relocate_Task(Reference datastore)
        {
            RelocateParamsType relocateParams = new RelocateParamsType();
            relocateParams.Datastore = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(datastore);

            TaskType result;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vAppTemplate/{id}/action/relocate");
            try
            {
                result = Client.RestClient.PostForObject<TaskType>(href, relocateParams);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, Client);
            }

            return new Task(result, Client);
        }

        /// <summary>
        /// reassign the datastore
        /// </summary>
        public void Relocate(Reference datastore)
        {
            Task task = Relocate_Task(datastore);
			task.Wait();
		}

        /// <summary>
        /// Overload for callers that build a full RelocateParams. It is converted whole and posted
        /// to the same relocate address as the reference overload.
        /// </summary>
        public virtual Task Relocate_Task(RelocateParams relocateParams)
        {
            RelocateParamsType relocateParams2 = CommonUtils.ConvertSingleObjectToSchemaObject<RelocateParamsType>(relocateParams);
            TaskType result;
            string href = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/vAppTemplate/{id}/action/relocate");
            try
            {
                result = Client.RestClient.PostForObject<TaskType>(href, relocateParams2);
            }
            catch (Exception ex)
            {
                throw ExceptionUtil.ConvertException(ex, this.Client);
            }
            Task task = new Task(result, this.Client);
            return task;
        }
        #endregion
        #endregion
    }
}

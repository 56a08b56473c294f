using System;
using System.Collections.Generic;

using System.Xml;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// This class represents a Provider Virtual Data center (VDC) container. 
    /// Provider VDCs are collections of computing and storage resources available to and managed by system
    /// administrators. A Provider VDC represents a 'cloud' and is the basis for the resources that are available 
    /// in an organization VDC.
    /// </summary>
    public class ProviderVdc : Entity
    {
        /// <summary>
        /// Status is kept as an int; the summary on the Status property lists what each value
        /// stands for.
        /// </summary>
        private Nullable<int> _status;
        private RootComputeCapacity _computeCapacity;
        private ProviderVdcCapacity _storageCapacity;
        private AvailableNetworks _availableNetworks;
        private Capabilities _capabilities;
        private Vdcs _vdcs;
        private Nullable<bool> _isEnabled;
        /// <summary>
        /// Nullable fields stay null unless their Specified flag is set, which lets an absent
        /// element be told apart from false or zero.
        /// </summary>
        private NetworkPoolReferences _networkPoolReferences;

        /// <summary>
        /// Constructor for the ProviderVdc class.  This is meant for internal use only.
        /// </summary>
        /// <param name="schemaObject">Schema object to base this object on.</param>
        /// <param name="Client">Client object used to request the server.</param>
        /// <returns>void</returns>
        /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
        /// <exception cref="System.Exception">If there is some other error</exception>
        internal ProviderVdc(EvteTo.VimAutomation.Cloud.Schema.ProviderVdcType schemaObject, CloudClient client)
            : base((EvteTo.VimAutomation.Cloud.Schema.EntityType)schemaObject, (EvteTo.VimAutomation.Cloud.Views.CloudClient)client)
        {
            // The base constructor fills the entity fields; this call then adds the fields that
            // belong to a provider VDC.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// View representing the attributes of the vCloud object
        /// </summary>
        /// <param name="schemaObjectData">This is the schema XML data</param>
        /// <param name="client">This is the client object that communicates with vCloud to execute operations</param>
        /// <returns>void</returns>
        /// <exception cref="System.Xml.XmlException">If there is a XML parsing error</exception>
        /// <exception cref="System.Exception">If there is some other error</exception>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base class fills id, name, links and tasks before the fields for this type are
            // read.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.ProviderVdcType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ProviderVdcType)schemaObjectData;
            //Status
            if (schemaObject.statusSpecified)
            {
                this._status = schemaObject.status;
            }
            //ComputeCapacity
            this._computeCapacity = SchemaConvertable.ConvertFromSchemaObject<RootComputeCapacity>(schemaObject.ComputeCapacity, client);
            //StorageCapacity
            this._storageCapacity = SchemaConvertable.ConvertFromSchemaObject<ProviderVdcCapacity>(schemaObject.StorageCapacity, client);
            //AvailableNetworks
            this._availableNetworks = SchemaConvertable.ConvertFromSchemaObject<AvailableNetworks>(schemaObject.AvailableNetworks, client);
            //Capabilities
            this._capabilities = SchemaConvertable.ConvertFromSchemaObject<Capabilities>(schemaObject.Capabilities, client);
            //Vdcs
            this._vdcs = SchemaConvertable.ConvertFromSchemaObject<Vdcs>(schemaObject.Vdcs, client);
            //IsEnabled
            if (schemaObject.IsEnabledSpecified)
            {
                this._isEnabled = schemaObject.IsEnabled;
            }
            //NetworkPoolReferences
            this._networkPoolReferences = SchemaConvertable.ConvertFromSchemaObject<NetworkPoolReferences>(schemaObject.NetworkPoolReferences, client);
            // Runs after all eight fields are assigned, so observers see the whole VDC.
            this.AfterUpdateFromServer();
            return;
        }

        /// <summary>
        /// Meant for internal use only.
        /// </summary>
        public ProviderVdc(string href, CloudClient client)
            : base(href, client)
        {
            return;
        }

        /// <summary>
        /// Meant for internal use only.
        /// </summary>
        public ProviderVdc()
        {
            return;
        }

        /// <summary>
        /// Specifies the current status of this Provider Virtual Data Center (VDC). It can be one of the following values: 
        /// 0 (creating) - Although the Provider VDC exists, a slow backing operation (such as creating a Resource Pool) 
        /// on the underlying vCenter Server is in progress. The Provider VDC is not usable yet.
        /// 
        /// 1 (ready) - The Provider Vdc has been successfully created. Other operations can use this vDC.
        /// 2 (unknown) - Unknown.
        /// 3 (unrecognized) - Unrecognized.
        /// 4 (consumed) - The vDC has been completely used.
        /// 5 (rosnConsumed) - This vDC has been read only network composed.
        /// 
        /// This property may only be set by using the disable and enable methods.
        /// </summary>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public Nullable<int> Status
        {
            set
            {
                this._status = value;
                return;
            }
            get
            {
                return this._status;
            }
        }

        /// <summary>
        /// Compute capacity of this Provider Virtual Datacenter (VDC).
        /// </summary>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public RootComputeCapacity ComputeCapacity
        {
            set
            {
                this._computeCapacity = value;
                return;
            }
            get
            {
                return this._computeCapacity;
            }
        }

        /// <summary>
        /// Storage capacity of this Provider Virtual Datacenter (vDC).
        /// </summary>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public ProviderVdcCapacity StorageCapacity
        {
            set
            {
                this._storageCapacity = value;
                return;
            }
            get
            {
                return this._storageCapacity;
            }
        }

        /// <summary>
        /// Networks available to this Provider Virtual Datacenter (vDC).
        /// This is a read-only property.        
        /// This container is deprecated, the Provider vDC no longer specifies a list of available networks 
        /// in toplogy version 0.9/1.0.
        /// </summary>
        public AvailableNetworks AvailableNetworks
        {
            set
            {
                this._availableNetworks = value;
                return;
            }
            get
            {
                return this._availableNetworks;
            }
        }

        /// <summary>
        /// List of capabilities supported by this Provider Virtual Datacenter (vDC).
        /// </summary>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public Capabilities Capabilities
        {
            set
            {
                this._capabilities = value;
                return;
            }
            get
            {
                return this._capabilities;
            }
        }

        /// <summary>
        /// List of Organization Virtual Datacenters (vDCs) using this Provider VDC.
        /// This is a read-only property.
        /// </summary>
        public Vdcs Vdcs
        {
            set
            {
                this._vdcs = value;
                return;
            }
            get
            {
                return this._vdcs;
            }
        }

        /// <summary>
        /// True if this Provider Virtual Datacenter is enabled for use by organization vDCs.
        /// This property may only be set with the disable and enable methods.
        /// </summary>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public Nullable<bool> IsEnabled
        {
            set
            {
                this._isEnabled = value;
                return;
            }
            get
            {
                return this._isEnabled;
            }
        }

        /// <summary>
        /// Network pool references within this Provider Virtual Datacenter (vDC).
        /// This container is deprecated, the Provider vDC no longer specifies a list of available network pools 
        /// in toplogy version 0.9/1.0.        
        /// </summary>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public NetworkPoolReferences NetworkPoolReferences
        {
            set
            {
                this._networkPoolReferences = value;
                return;
            }
            get
            {
                return this._networkPoolReferences;
            }
        }

        /// <summary>
        /// Writes out every field, including ones the summaries call read-only; it is up to the
        /// server whether they take effect.
        /// </summary>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.ProviderVdcType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.ProviderVdcType();
            schemaObject.id = this.Id;
            // A null status becomes statusSpecified false, so no 0 (creating) status is sent by
            // mistake.
            if (this.Status.HasValue)
            {
                schemaObject.status = this.Status.Value;
                schemaObject.statusSpecified = true;
            }
            else
            {
                schemaObject.statusSpecified = false;
            }
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            // The direct cast needs the base AnyAttr value to be an XmlAttribute array or null.
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            // Files is not copied here, unlike in PortGroupPool, and so it is not part of the
            // payload that is sent.
            schemaObject.Description = this.Description;
            if (this.Tasks != null)
            {
                schemaObject.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)this.Tasks.GetSchemaObject();
            }
            if (this.ComputeCapacity != null)
            {
                schemaObject.ComputeCapacity = (EvteTo.VimAutomation.Cloud.Schema.RootComputeCapacityType)this.ComputeCapacity.GetSchemaObject();
            }
            if (this.StorageCapacity != null)
            {
                schemaObject.StorageCapacity = (EvteTo.VimAutomation.Cloud.Schema.ProviderVdcCapacityType)this.StorageCapacity.GetSchemaObject();
            }
            if (this.AvailableNetworks != null)
            {
                schemaObject.AvailableNetworks = (EvteTo.VimAutomation.Cloud.Schema.AvailableNetworksType)this.AvailableNetworks.GetSchemaObject();
            }
            if (this.Capabilities != null)
            {
                schemaObject.Capabilities = (EvteTo.VimAutomation.Cloud.Schema.CapabilitiesType)this.Capabilities.GetSchemaObject();
            }
            if (this.Vdcs != null)
            {
                schemaObject.Vdcs = (EvteTo.VimAutomation.Cloud.Schema.VdcsType)this.Vdcs.GetSchemaObject();
            }
            // A null IsEnabled leaves the element out, so the server is not told to disable the
            // VDC.
            if (this.IsEnabled.HasValue)
            {
                schemaObject.IsEnabled = this.IsEnabled.Value;
                schemaObject.IsEnabledSpecified = true;
            }
            else
            {
                schemaObject.IsEnabledSpecified = false;
            }
            if (this.NetworkPoolReferences != null)
            {
                schemaObject.NetworkPoolReferences = (EvteTo.VimAutomation.Cloud.Schema.NetworkPoolReferencesType)this.NetworkPoolReferences.GetSchemaObject();
            }
            return schemaObject;
        }

        /// <summary>
        /// Gets the view data from the server and represents it just like the view. 
        /// </summary>
        /// <returns>void</returns>
        /// <example>If you want to clear changes you have made locally you can just call this to get 
        /// the current state of the object from the vCloud server.
        /// </example>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public override void UpdateViewData()
        {
            // Stays null if the GET throws; the exception is converted and rethrown before the
            // populate step runs.
            EvteTo.VimAutomation.Cloud.Schema.ProviderVdcType schemaObjectData = null;
            try
            {
                // GetHref works out the address used for the refresh.
                schemaObjectData = this.Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.ProviderVdcType>(this.GetHref(), new object[0]);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            // This overwrites all local edits with the state held on the server.
            this.PopulateFromSchemaObject(schemaObjectData, this.Client);
            return;
        }

        # region Metadata and references

        /// <summary>
        /// Retrieves a string representation of the relative metadata path for retrieval.
        /// This will be used to check if we are retrieving the metadata directly from the entity or via a link.
        /// </summary>
        /// <returns> The programmatic path of the metadata</returns>
        protected internal virtual string GetRetrievalMetaUri()
        {
            // The {id} placeholder marks a template path, which the URL helpers compare with the
            // entity's href to decide how to reach it.
            return "/admin/providervdc/{id}";
        }

        /// <summary>
        /// Create metadata as a task.  The metadata can be accessed by querying the metadata.
        /// </summary>
        /// <param name="metadata">The metadata you wish to create in the Provider Virtual Datacenter.</param>
        /// <returns>A task upon which you can monitor the progress of the metadata creation.</returns>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public virtual EvteTo.VimAutomation.Cloud.Views.Task CreateMetadata_Task(EvteTo.VimAutomation.Cloud.Views.Metadata metadata)
        {
            // The metadata view is converted to its schema form before the request is built.
            EvteTo.VimAutomation.Cloud.Schema.MetadataType metadataSchemaObject = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils.ConvertSingleObjectToSchemaObject<Cloud.Schema.MetadataType>(metadata);
            EvteTo.VimAutomation.Cloud.Schema.TaskType result;
            // The request address is built from the base address, this object's Href and the admin
            // metadata template.
            string requestUriString = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/providervdc/{id}/metadata");
            try
            {
                // The POST returns a task; the metadata exists only once that task succeeds.
                result = Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.TaskType>(requestUriString, metadataSchemaObject);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            // The task is wrapped with this object's client so callers can wait on it or poll it.
            EvteTo.VimAutomation.Cloud.Views.Task task = new EvteTo.VimAutomation.Cloud.Views.Task(result, this.Client);
            return task;
        }

        /// <summary>
        /// Create metadata at the vCloud server.  See the sample for an example of how to create metadata.
        /// </summary>
        /// <param name="metadata">The metadata you wish to create in the Provider Virtual Datacenter.</param>
        /// <returns>void</returns>
        /// <example>
        /// <code>
        /// Metadata metadata = new Metadata();
        /// MetadataEntry metadataEntry = new MetadataEntry();
        /// TypedValue TypedValue = new TypedValue();
        /// metadataEntry.set_Domain(MetadataDomain.GENERAL);
        /// metadataEntry.set_Visibility(MetadataVisibility.PUBLIC);
        /// metadataEntry.set_Key("Project");
        /// metadataEntry.set_Value("Project 12");
        /// TypedValue._value = "Project 12";            
        /// TypedValue.xsiType = CL.MetadataValueAttribute.STRING;
        /// metadataEntry.TypedValue = TypedValue;
        /// metadata.set_MetadataEntry(new MetadataEntry[] { metadataEntry });
        /// _task = _ProviderVdc.CreateMetadata_Task(metadata);
        /// </code>
        /// </example>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public void CreateMetadata(EvteTo.VimAutomation.Cloud.Views.Metadata metadata)
        {
            EvteTo.VimAutomation.Cloud.Views.Task task = CreateMetadata_Task(metadata);

            // Blocks until the server task ends, so the metadata can be read as soon as this
            // returns.
            task.Wait();
        }

        /// <summary>
        /// Obtain metadata for this Provider Virtual Datacenter. The result will include all metadata regardless of domain or visibility.
        /// </summary>
        /// <returns>The metadata assigned to this object.</returns>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public virtual EvteTo.VimAutomation.Cloud.Views.Metadata GetMetadata()
        {
            // The direct link is built first; ComposeOperationHref chooses between it and the
            // template path built from GetRetrievalMetaUri.
            string requestUriPart = CommonUtils.BuildUrl(this.Href, "/metadata");
            string resolvedUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, requestUriPart,
                                                                  CommonUtils.BuildUrl(this.GetRetrievalMetaUri(), "/metadata"),
                                                                  "/admin/providervdc/{id}/metadata");

            // The result is made into a full address on the base address, because GetView is given
            // a full URI.
            resolvedUri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, resolvedUri);

            try
            {
                // The cast throws if the server returns a view of some other type at this address.
                return (EvteTo.VimAutomation.Cloud.Views.Metadata)Client.GetView(resolvedUri);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

        /// <summary>
        /// Returns a list of Organization Virtual Datacenters (VDCs) using this Provider VDC.
        /// </summary>
        /// <returns>A VdcReferences object containing the list of vDC references.</returns>
        /// <exception cref="System.Exception">If there is some other error</exception>
        public virtual EvteTo.VimAutomation.Cloud.Views.VdcReferences GetVdcReferences()
        {
            // Built the same way as the metadata address, but for the vdcReferences sub-resource.
            string requestUriPart = CommonUtils.BuildUrl(this.Href, "/vdcReferences");
            string resolvedUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, requestUriPart,
                                                                  CommonUtils.BuildUrl(this.GetRetrievalMetaUri(), "/vdcReferences"),
                                                                  "/admin/providervdc/{id}/vdcReferences");

            // The result is joined to the base address so that GetView gets a full address.
            resolvedUri = CommonUtils.BuildUrl(Client.RestClient.BaseAddress.AbsoluteUri, resolvedUri);

            try
            {
                // Errors from GetView and from the cast are both converted to client exceptions by
                // the catch below.
                return (EvteTo.VimAutomation.Cloud.Views.VdcReferences)Client.GetView(resolvedUri);
            }
            catch (Exception e)
            {
                throw ExceptionUtil.ConvertException(e, Client);
            }
        }

         #endregion
    }
}

using System;
using System.Xml.Serialization;
using Spring.Rest.Client;
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.Vim;


namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// A set of compute, network, and storage resources that virtual machines (VMs) in a vApp may use.
   /// </summary>
   public class Vdc : Entity
   {
      /// <summary>
      /// Status, VmQuota and IsEnabled are nullable to tell "absent in the XML" apart from a real
      /// zero or false, matching the Specified flags of the schema type.
      /// </summary>
      private Int32? _status;
      private String _allocationModel;
      private CapacityWithUsage _storageCapacity;
      private ComputeCapacity _computeCapacity;
      private ResourceEntities _resourceEntities;
      private AvailableNetworks _availableNetworks;
      private Capabilities _capabilities;
      /// <summary>
      /// The quotas are not nullable, so zero cannot be told apart from "not returned".
      /// </summary>
      private Int32 _nicQuota;
      private Int32 _networkQuota;
      private Int32? _vmQuota;
      private Boolean? _isEnabled;

      // Used when retrieving an existing instance.
      internal Vdc(VdcType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         // Filling in the fields here means an instance made from a retrieved schema object is
         // usable without another GET.
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Used when retrieving an existing instance.
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         // The base call must come first so that Href, Id, Name and Links are set before this
         // type's fields are filled in and before AfterUpdateFromServer runs.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // The cast throws InvalidCastException if anything other than a VdcType is passed.
         VdcType data = (VdcType)schemaObjectData;

         // Status, VmQuota and IsEnabled are only overwritten when the server marked them as
         // present. On a refresh that omits them, the values from the previous read are kept
         // rather than reset to null.
         if (data.statusSpecified)
         {
            _status = data.status;
         }
         _allocationModel = data.AllocationModel;
         _storageCapacity = data != null ? SchemaConvertable.ConvertFromSchemaObject<CapacityWithUsage>(data.StorageCapacity, client) : null;
         _computeCapacity = data != null ? SchemaConvertable.ConvertFromSchemaObject<ComputeCapacity>(data.ComputeCapacity, client) : null;
         _resourceEntities = data != null ? SchemaConvertable.ConvertFromSchemaObject<ResourceEntities>(data.ResourceEntities, client) : null;
         _availableNetworks = data != null ? SchemaConvertable.ConvertFromSchemaObject<AvailableNetworks>(data.AvailableNetworks, client) : null;
         _capabilities = data != null ? SchemaConvertable.ConvertFromSchemaObject<Capabilities>(data.Capabilities, client) : null;
         // The quotas are copied without a presence check, so a response lacking them sets them to
         // the schema type's default value.
         _nicQuota = data.NicQuota;
         _networkQuota = data.NetworkQuota;
         if (data.VmQuotaSpecified)
         {
            _vmQuota = data.VmQuota;
         }
         if (data.IsEnabledSpecified)
         {
            _isEnabled = data.IsEnabled;
         }

         // run custom logic after update from server
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Constructor that uses the specified href.
      /// </summary>
      /// <param name="href">URL of the REST resource.</param>
      /// <param name="client">The client that is used to get the REST resource. If not specified, the client only previously used is tried.</param>
      public Vdc(String href, CloudClient client) : base(href, client) { }

      /// <summary>
      /// Constructor that can be used as base constructor when the instantiation is done without GET request from parent class(es).
      /// </summary>
      public Vdc() : base() { }

      /// <summary>
      /// Gets or sets the status of the vDC.
      /// </summary>
      public Int32? Status
      {
         get
         {
            return _status;
         }
         set
         {
            _status = value;
         }
      }
      
      /// <summary>
      /// Allocation model used by this vDC. One of:
      /// <ul>
      /// <li>AllocationVApp</li>
      /// <li>AllocationPool</li>
      /// <li>ReservationPool</li>
      /// </ul>
      /// </summary>
      public String AllocationModel
      {
         get
         {
            return _allocationModel;
         }
         set
         {
            _allocationModel = value;
         }
      }
      
      /// <summary>
      /// Storage capacity.
      /// </summary>
      public CapacityWithUsage StorageCapacity
      {
         get
         {
            return _storageCapacity;
         }
         set
         {
            _storageCapacity = value;
         }
      }
      
      /// <summary>
      /// Compute capacity. Meaning of the values (allocated, limit, etc.) will vary depending on the AllocationModel used by this vDC.
      /// </summary>
      public ComputeCapacity ComputeCapacity
      {
         get
         {
            return _computeCapacity;
         }
         set
         {
            _computeCapacity = value;
         }
      }
      
      /// <summary>
      /// Resources inside of the vDC.
      /// </summary>
      public ResourceEntities ResourceEntities
      {
         get
         {
            return _resourceEntities;
         }
         set
         {
            _resourceEntities = value;
         }
      }
      
      /// <summary>
      /// Provider networks and network pools available in the vDC.
      /// </summary>
      public AvailableNetworks AvailableNetworks
      {
         get
         {
            return _availableNetworks;
         }
         set
         {
            _availableNetworks = value;
         }
      }
      
      /// <summary>
      /// Capabilities.
      /// </summary>
      public Capabilities Capabilities
      {
         get
         {
            return _capabilities;
         }
         set
         {
            _capabilities = value;
         }
      }
      
      /// <summary>
      /// Quota of vApp network interface controllers in this vDC
      /// </summary>
      public Int32 NicQuota
      {
         get
         {
            return _nicQuota;
         }
         set
         {
            _nicQuota = value;
         }
      }
      
      /// <summary>
      /// Quota of vApp networks in this vDC
      /// </summary>
      public Int32 NetworkQuota
      {
         get
         {
            return _networkQuota;
         }
         set
         {
            _networkQuota = value;
         }
      }
      
      /// <summary>
      /// Capacity of virtual machines in this vDC.
      /// This quota is informational only.
      /// Resource guarantees are provided by the underlying resource allocation model.
      /// </summary>
      public Int32? VmQuota
      {
         get
         {
            return _vmQuota;
         }
         set
         {
            _vmQuota = value;
         }
      }
      
      /// <summary>
      /// True if this vDC is enabled for use by the organization VDCs.
      /// </summary>
      public Boolean? IsEnabled
      {
         get
         {
            return _isEnabled;
         }
         set
         {
            _isEnabled = value;
         }
      }

      // Used when CREATING a new object instance.
      // The returned instance will then be passed to service methods handling the actual create/provisioning.
      internal override Object GetSchemaObject()
      {
         // A fresh VdcType is filled from the current property values, so anything changed through
         // the setters is what gets sent.
         VdcType view = new VdcType();

         // Populate data from base/VimObject: 
         view.id = this.Id;

         // Populate the attributes and fields:
         if (this.Status != null)
         {
            view.status = this.Status.Value;
         }
         // XmlSerializer emits the status attribute only when statusSpecified is true, so a null
         // Status leaves the attribute out rather than sending zero.
         view.statusSpecified = this.Status != null;
         
         view.name = this.Name;
         
         view.type = this.Type;
         
         view.href = this.Href;
         
         // The extra XML attributes are passed through with a cast rather than converted, so the
         // view and the schema share the same array instance.
         view.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;
         if (this.VCloudExtension != null) 
         {
            // Extensions and links are converted one by one into new arrays of the same length. A
            // null array stays null instead of becoming empty.
            view.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               view.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         
         if (this.Link != null) 
         {
            view.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               view.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }
         
         view.Description = this.Description;
         
         // Each nested object is converted only when present. A null property becomes a null
         // element, which is omitted on serialization.
         view.Tasks = Tasks != null ? (TasksInProgressType) Tasks.GetSchemaObject() : null;
         
         view.AllocationModel = this.AllocationModel;
         
         view.StorageCapacity = StorageCapacity != null ? (CapacityWithUsageType) StorageCapacity.GetSchemaObject() : null;
         
         view.ComputeCapacity = this.ComputeCapacity != null ? (ComputeCapacityType)this.ComputeCapacity.GetSchemaObject() : null;
         
         view.ResourceEntities = this.ResourceEntities != null ? (ResourceEntitiesType)this.ResourceEntities.GetSchemaObject() : null;
         
         view.AvailableNetworks = this.AvailableNetworks != null ? (AvailableNetworksType)this.AvailableNetworks.GetSchemaObject() : null;
         
         view.Capabilities = this.Capabilities != null ? (CapabilitiesType)this.Capabilities.GetSchemaObject() : null;
         
         // NicQuota and NetworkQuota are plain Int32 with no Specified flag, so they are always
         // serialized, and an unset quota goes out as zero.
         view.NicQuota = this.NicQuota;
         
         view.NetworkQuota = this.NetworkQuota;
         
         if (this.VmQuota != null)
         {
            view.VmQuota = this.VmQuota.Value;
         }
         // VmQuota follows the same Specified pattern: null means the element is left out, not
         // sent as zero.
         view.VmQuotaSpecified = this.VmQuota != null;
         
         // When IsEnabled is null a placeholder false is written, but IsEnabledSpecified is set
         // false on the next line, so XmlSerializer leaves the element out and the server never
         // sees that false.
         view.IsEnabled = this.IsEnabled != null ? this.IsEnabled.Value : false;
         view.IsEnabledSpecified = this.IsEnabled != null;
         

         return view;
      }

      /// <summary>
      /// Updates this instance with the latest data from the server. This instance's Href property is used for the update.
      /// </summary>
      public override void UpdateViewData()
      {
         VdcType result;
         try
         {
            // GetHref supplies the address. Any transport or server error is rethrown as the
            // client's own exception type, so callers handle one family of exceptions.
            result = this.Client.RestClient.GetForObject<VdcType>(this.GetHref());
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }

         // The instance is only repopulated after a successful GET. If the request fails, the
         // current field values are left untouched.
         this.PopulateFromSchemaObject(result, this.Client);
      }

      // returns the relative part of the URI template used when retrieving this instance
      protected internal virtual String GetRetrievalMetaUri()
      {
         // The {id} placeholder is filled from this instance's Href. GetMetadata appends
         // "/metadata" to this template, so an override changes where metadata is read from.
         return "/vdc/{id}";
      }

      /// <summary>
      /// Create a new media.
      /// </summary>
      /// <param name="media">Media to create.</param>
      public virtual Media CreateMedia(Media media)
      {
         // The caller's Media is converted to its schema form before posting. The returned Media
         // is a new instance built from the server response, not the object that was passed in.
         MediaType mediaSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<MediaType>(media);
         MediaType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/media");
         try
         {
            response = this.Client.RestClient.PostForObject<MediaType>(uriPath, mediaSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         // The result is built from whatever the server returned, so its fields reflect the
         // server's state, such as tasks in progress, rather than the request.
         Media resultView = new Media(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Retrieves the Metadata for this object.
      /// </summary>
      public virtual Metadata GetMetadata()
      {
         // The metadata address is first derived directly from Href. It is then recomposed against
         // the retrieval template, with "/vdc/{id}/metadata" as a further template argument.
         String suffix = CommonUtils.BuildUrl(this.Href, "/metadata");
         
         // Build the href from pieces and compose it with the base href.
         suffix = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, suffix, CommonUtils.BuildUrl(this.GetRetrievalMetaUri(), "/metadata"), "/vdc/{id}/metadata");
         // The composed path is finally prefixed with the RestClient base address, so
         // Client.GetView receives an absolute URL.
         suffix = CommonUtils.BuildUrl(this.Client.RestClient.BaseAddress.AbsoluteUri, suffix);
               
         try
         {
            // The cast expects the view registered for the metadata resource. If it is some other
            // view type, an InvalidCastException is thrown, and that is converted by the catch
            // below as well.
            return (Metadata) this.Client.GetView(suffix);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
      }
      
      /// <summary>
      /// Captures a vApp as a vAppTemplate.
      /// </summary>
      /// <param name="source">Reference to the item being captured.</param>
      /// <param name="name">New name for this capture.</param>
      /// <param name="description">New description for this capture.</param>
      public virtual VAppTemplate CaptureVApp(Reference source, OvfEnvelopeSection[] section, string name, string description)
      {
         // This overload assembles the capture parameters field by field. The other overload takes
         // a ready-made CaptureVAppParams and posts to the same action.
         CaptureVAppParamsType captureVAppParamsTypeSchemaObject = new CaptureVAppParamsType();
         captureVAppParamsTypeSchemaObject.Source = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(source);
         // The OVF sections are converted element by element into Section_Type and stored as the
         // untyped Items array that the schema type exposes.
         captureVAppParamsTypeSchemaObject.Items = (System.Object[])CommonUtils.ConvertArrayToSchemaObject<OvfEnvelopeSection, Section_Type>(section);
         captureVAppParamsTypeSchemaObject.name = name;
         captureVAppParamsTypeSchemaObject.Description = description;
         VAppTemplateType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/captureVApp");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppTemplateType>(uriPath, captureVAppParamsTypeSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VAppTemplate resultView = new VAppTemplate(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Captures a vApp as a vAppTemplate.
      /// </summary>
      /// <param name="captureVAppParams">Capture parameters.</param>
      public virtual VAppTemplate CaptureVApp(CaptureVAppParams captureVAppParams)
      {
         // The address is the same captureVApp action used by the overload that takes separate
         // arguments.
         CaptureVAppParamsType captureVAppParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<CaptureVAppParamsType>(captureVAppParams);
         VAppTemplateType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/captureVApp");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppTemplateType>(uriPath, captureVAppParamsSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VAppTemplate resultView = new VAppTemplate(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Clone a media.
      /// </summary>
      /// <param name="source">Reference to the media being cloned.</param>
      /// <param name="isSourceDelete">True if source should be deleted after the clone operation.</param>
      /// <param name="name">New media name.</param>
      /// <param name="description">New media description.</param>
      public virtual Media CloneMedia(Reference source, bool? isSourceDelete, string name, string description)
      {
         CloneMediaParamsType cloneMediaParamsTypeSchemaObject = new CloneMediaParamsType();
         cloneMediaParamsTypeSchemaObject.Source = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(source);
         // A null isSourceDelete leaves the flag unspecified, so the server applies its own
         // default instead of receiving false.
         cloneMediaParamsTypeSchemaObject.IsSourceDeleteSpecified = isSourceDelete != null;
         if(isSourceDelete != null) 
         {
            cloneMediaParamsTypeSchemaObject.IsSourceDelete = isSourceDelete.Value;
         }
         cloneMediaParamsTypeSchemaObject.name = name;
         cloneMediaParamsTypeSchemaObject.Description = description;
         MediaType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/cloneMedia");
         try
         {
            response = this.Client.RestClient.PostForObject<MediaType>(uriPath, cloneMediaParamsTypeSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         Media resultView = new Media(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Clone a media.
      /// </summary>
      /// <param name="cloneMediaParams">Cloning parameters.</param>
      public virtual Media CloneMedia(CloneMediaParams cloneMediaParams)
      {
         // This overload sends the prepared parameters as they are. It does no presence handling
         // of its own, so the caller's object decides which elements are sent.
         CloneMediaParamsType cloneMediaParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<CloneMediaParamsType>(cloneMediaParams);
         MediaType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/cloneMedia");
         try
         {
            response = this.Client.RestClient.PostForObject<MediaType>(uriPath, cloneMediaParamsSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         Media resultView = new Media(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Clone a vApp.
      /// </summary>
      /// <param name="source">Reference to the vApp being cloned.</param>
      /// <param name="linkedClone">True if this is a linked clone.</param>
      /// <param name="isSourceDelete">True if source should be deleted after the clone operation.</param>
      /// <param name="instantiationParams">Additional parameters for the vApp.</param>
      /// <param name="powerOn">True if the vApp should be powered on after instantiation.</param>
      /// <param name="deploy">True to deploy the vApp after instantiation.</param>
      /// <param name="vAppParent">Reference to the new parent folder (vApp) for this vApp.</param>
      /// <param name="name">New vApp name.</param>
      /// <param name="description">New vApp description.</param>
      public virtual VApp CloneVApp(Reference source, bool? linkedClone, bool? isSourceDelete, InstantiationParams instantiationParams, bool? powerOn, bool? deploy, Reference vAppParent, string name, string description)
      {
         CloneVAppParamsType cloneVAppParamsTypeSchemaObject = new CloneVAppParamsType();
         cloneVAppParamsTypeSchemaObject.Source = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(source);
         // Each nullable bool is sent only when it has a value. Null omits the element rather than
         // sending false, and the same pattern applies to isSourceDelete, powerOn and deploy
         // below.
         cloneVAppParamsTypeSchemaObject.linkedCloneSpecified = linkedClone != null;
         if(linkedClone != null) 
         {
            cloneVAppParamsTypeSchemaObject.linkedClone = linkedClone.Value;
         }
         cloneVAppParamsTypeSchemaObject.IsSourceDeleteSpecified = isSourceDelete != null;
         if(isSourceDelete != null) 
         {
            cloneVAppParamsTypeSchemaObject.IsSourceDelete = isSourceDelete.Value;
         }
         // A null instantiationParams or vAppParent is passed straight to the converter, so the
         // result depends on how it handles null.
         cloneVAppParamsTypeSchemaObject.InstantiationParams = CommonUtils.ConvertSingleObjectToSchemaObject<InstantiationParamsType>(instantiationParams);
         cloneVAppParamsTypeSchemaObject.powerOnSpecified = powerOn != null;
         if(powerOn != null) 
         {
            cloneVAppParamsTypeSchemaObject.powerOn = powerOn.Value;
         }
         cloneVAppParamsTypeSchemaObject.deploySpecified = deploy != null;
         if(deploy != null) 
         {
            cloneVAppParamsTypeSchemaObject.deploy = deploy.Value;
         }
         cloneVAppParamsTypeSchemaObject.VAppParent = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(vAppParent);
         cloneVAppParamsTypeSchemaObject.name = name;
         cloneVAppParamsTypeSchemaObject.Description = description;
         VAppType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/cloneVApp");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppType>(uriPath, cloneVAppParamsTypeSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VApp resultView = new VApp(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Clone a vApp.
      /// </summary>
      /// <param name="cloneVAppParams">Cloning parameters.</param>
      public virtual VApp CloneVApp(CloneVAppParams cloneVAppParams)
      {
         // The address is the same cloneVApp action used by the overload that takes separate
         // arguments.
         CloneVAppParamsType cloneVAppParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<CloneVAppParamsType>(cloneVAppParams);
         VAppType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/cloneVApp");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppType>(uriPath, cloneVAppParamsSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VApp resultView = new VApp(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Clone a vAppTemplate.
      /// </summary>
      /// <param name="source">Reference to the vAppTemplate being cloned.</param>
      /// <param name="isSourceDelete">True if source should be deleted after the clone operation.</param>
      /// <param name="name">New vAppTemplate name.</param>
      /// <param name="description">New vAppTemplate description.</param>
      public virtual VAppTemplate CloneVAppTemplate(Reference source, bool? isSourceDelete, string name, string description)
      {
         CloneVAppTemplateParamsType cloneVAppTemplateParamsTypeSchemaObject = new CloneVAppTemplateParamsType();
         cloneVAppTemplateParamsTypeSchemaObject.Source = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(source);
         cloneVAppTemplateParamsTypeSchemaObject.IsSourceDeleteSpecified = isSourceDelete != null;
         if(isSourceDelete != null) 
         {
            cloneVAppTemplateParamsTypeSchemaObject.IsSourceDelete = isSourceDelete.Value;
         }
         cloneVAppTemplateParamsTypeSchemaObject.name = name;
         cloneVAppTemplateParamsTypeSchemaObject.Description = description;
         VAppTemplateType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/cloneVAppTemplate");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppTemplateType>(uriPath, cloneVAppTemplateParamsTypeSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VAppTemplate resultView = new VAppTemplate(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Clone a vAppTemplate.
      /// </summary>
      /// <param name="cloneVAppTemplateParams">Cloning parameters.</param>
      public virtual VAppTemplate CloneVAppTemplate(CloneVAppTemplateParams cloneVAppTemplateParams)
      {
         // The address is the same cloneVAppTemplate action used by the overload that takes
         // separate arguments.
         CloneVAppTemplateParamsType cloneVAppTemplateParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<CloneVAppTemplateParamsType>(cloneVAppTemplateParams);
         VAppTemplateType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/cloneVAppTemplate");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppTemplateType>(uriPath, cloneVAppTemplateParamsSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VAppTemplate resultView = new VAppTemplate(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Create a new vApp by composing vApps and VMs from multiple sources.
      /// </summary>
      /// <param name="allEULAsAccepted">True confirms acceptance of all EULAs in a vApp template. Instantiation fails if this element is missing, empty, or set to false and one or more EulaSection elements are present.</param>
      /// <param name="linkedClone">True if this is a linked clone.</param>
      /// <param name="sourcedItem">Collection of flags specifying VMs to be copied to a new vApp from sources outside the system (for example, from a vSphere managed object vm reference). Empty elements list specifies parameters only, with no copies or instantiations.</param>
      /// <param name="instantiationParams">Additional parameters for the vApp.</param>
      /// <param name="powerOn">True if the vApp should be powered on after instantiation.</param>
      /// <param name="deploy">True to deploy the vApp after instantiation.</param>
      /// <param name="vAppParent">Reference to the new parent folder (vApp) for this vApp.</param>
      /// <param name="name">New vApp name.</param>
      /// <param name="description">New vApp description.</param>
      public virtual VApp ComposeVApp(bool? allEULAsAccepted, bool? linkedClone, SourcedCompositionItemParam[] sourcedItem, InstantiationParams instantiationParams, bool? powerOn, bool? deploy, Reference vAppParent, string name, string description)
      {
         ComposeVAppParamsType composeVAppParamsTypeSchemaObject = new ComposeVAppParamsType();
         // A null allEULAsAccepted omits the element. Per the parameter note, the server then
         // treats it as not accepted if any EULA sections are present.
         composeVAppParamsTypeSchemaObject.AllEULAsAcceptedSpecified = allEULAsAccepted != null;
         if(allEULAsAccepted != null) 
         {
            composeVAppParamsTypeSchemaObject.AllEULAsAccepted = allEULAsAccepted.Value;
         }
         composeVAppParamsTypeSchemaObject.linkedCloneSpecified = linkedClone != null;
         if(linkedClone != null) 
         {
            composeVAppParamsTypeSchemaObject.linkedClone = linkedClone.Value;
         }
         // Each sourced item is converted to its schema type in the same order. An empty array
         // means parameters only, with no copies.
         composeVAppParamsTypeSchemaObject.SourcedItem = CommonUtils.ConvertArrayToSchemaObject<SourcedCompositionItemParam, SourcedCompositionItemParamType>(sourcedItem);
         composeVAppParamsTypeSchemaObject.InstantiationParams = CommonUtils.ConvertSingleObjectToSchemaObject<InstantiationParamsType>(instantiationParams);
         composeVAppParamsTypeSchemaObject.powerOnSpecified = powerOn != null;
         if(powerOn != null) 
         {
            composeVAppParamsTypeSchemaObject.powerOn = powerOn.Value;
         }
         composeVAppParamsTypeSchemaObject.deploySpecified = deploy != null;
         if(deploy != null) 
         {
            composeVAppParamsTypeSchemaObject.deploy = deploy.Value;
         }
         composeVAppParamsTypeSchemaObject.VAppParent = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(vAppParent);
         composeVAppParamsTypeSchemaObject.name = name;
         composeVAppParamsTypeSchemaObject.Description = description;
         VAppType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/composeVApp");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppType>(uriPath, composeVAppParamsTypeSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VApp resultView = new VApp(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Create a new vApp by composing vApps and VMs from multiple sources.
      /// </summary>
      /// <param name="composeVAppParams">Parameters for the composition.</param>
      public virtual VApp ComposeVApp(ComposeVAppParams composeVAppParams)
      {
         // The address is the same composeVApp action used by the overload that takes separate
         // arguments.
         ComposeVAppParamsType composeVAppParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<ComposeVAppParamsType>(composeVAppParams);
         VAppType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/composeVApp");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppType>(uriPath, composeVAppParamsSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VApp resultView = new VApp(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Create a new vApp from a vApp Template.
      /// </summary>
      /// <param name="allEULAsAccepted">True confirms acceptance of all EULAs in a vApp template. Instantiation fails if this element is missing, empty, or set to false and one or more EulaSection elements are present.</param>
      /// <param name="source">Reference to the source vAppTemplate to be instantiated.</param>
      /// <param name="linkedClone">True if this is a linked clone.</param>
      /// <param name="isSourceDelete">True if source should be deleted after the clone operation.</param>
      /// <param name="instantiationParams">Additional parameters for the vApp.</param>
      /// <param name="powerOn">True if the vApp should be powered on after instantiation.</param>
      /// <param name="deploy">True to deploy the vApp after instantiation.</param>
      /// <param name="vAppParent">Reference to the new parent folder (vApp) for this vApp.</param>
      /// <param name="name">New vApp name.</param>
      /// <param name="description">New vApp description.</param>
      public virtual VApp InstantiateVAppTemplate(bool? allEULAsAccepted, Reference source, bool? linkedClone, bool? isSourceDelete, InstantiationParams instantiationParams, bool? powerOn, bool? deploy, Reference vAppParent, string name, string description)
      {
         InstantiateVAppTemplateParamsType instantiateVAppTemplateParamsTypeSchemaObject = new InstantiateVAppTemplateParamsType();
         // The same presence rules as in ComposeVApp apply. Only the arguments that have values
         // are serialized.
         instantiateVAppTemplateParamsTypeSchemaObject.AllEULAsAcceptedSpecified = allEULAsAccepted != null;
         if(allEULAsAccepted != null) 
         {
            instantiateVAppTemplateParamsTypeSchemaObject.AllEULAsAccepted = allEULAsAccepted.Value;
         }
         // Source names the vAppTemplate that is instantiated. With isSourceDelete true, the
         // server removes that template afterwards.
         instantiateVAppTemplateParamsTypeSchemaObject.Source = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(source);
         instantiateVAppTemplateParamsTypeSchemaObject.linkedCloneSpecified = linkedClone != null;
         if(linkedClone != null) 
         {
            instantiateVAppTemplateParamsTypeSchemaObject.linkedClone = linkedClone.Value;
         }
         instantiateVAppTemplateParamsTypeSchemaObject.IsSourceDeleteSpecified = isSourceDelete != null;
         if(isSourceDelete != null) 
         {
            instantiateVAppTemplateParamsTypeSchemaObject.IsSourceDelete = isSourceDelete.Value;
         }
         instantiateVAppTemplateParamsTypeSchemaObject.InstantiationParams = CommonUtils.ConvertSingleObjectToSchemaObject<InstantiationParamsType>(instantiationParams);
         instantiateVAppTemplateParamsTypeSchemaObject.powerOnSpecified = powerOn != null;
         if(powerOn != null) 
         {
            instantiateVAppTemplateParamsTypeSchemaObject.powerOn = powerOn.Value;
         }
         instantiateVAppTemplateParamsTypeSchemaObject.deploySpecified = deploy != null;
         if(deploy != null) 
         {
            instantiateVAppTemplateParamsTypeSchemaObject.deploy = deploy.Value;
         }
         instantiateVAppTemplateParamsTypeSchemaObject.VAppParent = CommonUtils.ConvertSingleObjectToSchemaObject<ReferenceType>(vAppParent);
         instantiateVAppTemplateParamsTypeSchemaObject.name = name;
         instantiateVAppTemplateParamsTypeSchemaObject.Description = description;
         VAppType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/instantiateVAppTemplate");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppType>(uriPath, instantiateVAppTemplateParamsTypeSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VApp resultView = new VApp(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Create a new vApp from a vApp Template.
      /// </summary>
      /// <param name="instantiateVAppTemplateParams">Parameters for instantiation.</param>
      public virtual VApp InstantiateVAppTemplate(InstantiateVAppTemplateParams instantiateVAppTemplateParams)
      {
         // The address is the same instantiateVAppTemplate action used by the overload that takes
         // separate arguments.
         InstantiateVAppTemplateParamsType instantiateVAppTemplateParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<InstantiateVAppTemplateParamsType>(instantiateVAppTemplateParams);
         VAppType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/instantiateVAppTemplate");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppType>(uriPath, instantiateVAppTemplateParamsSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VApp resultView = new VApp(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Upload a vAppTemplate.
      /// </summary>
      /// <param name="transferFormat">Transfer format of uploaded image.</param>
      /// <param name="manifestRequired">Set to False to skip creation of checksum manifest.</param>
      /// <param name="name">vAppTemplate name.</param>
      /// <param name="description">vAppTemplate description.</param>
      public virtual VAppTemplate UploadVAppTemplate(string transferFormat, bool? manifestRequired, string name, string description)
      {
         UploadVAppTemplateParamsType uploadVAppTemplateParamsTypeSchemaObject = new UploadVAppTemplateParamsType();
         uploadVAppTemplateParamsTypeSchemaObject.transferFormat = transferFormat;
         // A null manifestRequired leaves the element out. False explicitly skips creation of the
         // checksum manifest.
         uploadVAppTemplateParamsTypeSchemaObject.manifestRequiredSpecified = manifestRequired != null;
         if(manifestRequired != null) 
         {
            uploadVAppTemplateParamsTypeSchemaObject.manifestRequired = manifestRequired.Value;
         }
         uploadVAppTemplateParamsTypeSchemaObject.name = name;
         uploadVAppTemplateParamsTypeSchemaObject.Description = description;
         VAppTemplateType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/uploadVAppTemplate");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppTemplateType>(uriPath, uploadVAppTemplateParamsTypeSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         // The returned template comes from the server's response to the upload request.
         // Transferring the actual image content is not done in this method.
         VAppTemplate resultView = new VAppTemplate(response, this.Client);
         return resultView;
      }
      
      /// <summary>
      /// Upload a vAppTemplate.
      /// </summary>
      /// <param name="uploadVAppTemplateParams">Upload parameters.</param>
      public virtual VAppTemplate UploadVAppTemplate(UploadVAppTemplateParams uploadVAppTemplateParams)
      {
         // The address is the same uploadVAppTemplate action used by the overload that takes
         // separate arguments.
         UploadVAppTemplateParamsType uploadVAppTemplateParamsSchemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<UploadVAppTemplateParamsType>(uploadVAppTemplateParams);
         VAppTemplateType response;
               
         // Build the href from pieces.
         string uriPath = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/vdc/{id}/action/uploadVAppTemplate");
         try
         {
            response = this.Client.RestClient.PostForObject<VAppTemplateType>(uriPath, uploadVAppTemplateParamsSchemaObject);
         }
         catch (Exception ex)
         {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         VAppTemplate resultView = new VAppTemplate(response, this.Client);
         return resultView;
      }
      

   }
}

/*
 * Wraps server-side schema objects (branding, capabilities, capacity, parameters and catalog data)
 * in editable view objects and converts them back. Each internal constructor passes the schema
 * object to its base and then to PopulateFromSchemaObject, which runs the base class copy first,
 * copies this class's fields (turning nested schema objects into views through SchemaConvertable)
 * and ends with AfterUpdateFromServer. GetSchemaObject goes the other way: it builds a new schema
 * object from the current properties and calls GetSchemaObject on every nested view. The classes
 * with an href (BrandingSettings, CatalogItem) also read with GET, write with PUT and, for
 * CatalogItem, delete and handle metadata through Client.RestClient. Any exception from those
 * calls is passed through ExceptionUtil.ConvertException before it is rethrown.
 */
using System;
using System.Linq;
using EvteTo.VimAutomation.Cloud.Views.Util;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views  { 
     #region BrandingSettings
	/// <summary>
	/// Specifies color, logo and legal text branding for the Portal pages.
	/// </summary>
	public class BrandingSettings : Resource {
	  /// <summary>
	  /// These strings are copied one to one to and from BrandingSettingsType; the setters do no
	  /// checking, so whatever is set, null included, is what UpdateServerData sends.
	  /// </summary>
	  private string _companyName;
	  private string _theme;
	  private string _aboutCompanyUrl;
	  private string _supportUrl;
	  private string _signUpUrl;
	  private string _forgotUserNameOrPasswordURL;
	  
        internal BrandingSettings (BrandingSettingsType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		/// <summary>
		/// The cast throws InvalidCastException for any object that is not a BrandingSettingsType;
		/// the base call runs first so inherited fields such as Href and Link are filled before
		/// this class's fields.
		/// </summary>
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			BrandingSettingsType schemaObject = (BrandingSettingsType)schemaObjectData;    
			  
			 _companyName = schemaObject.CompanyName;
			 _theme = schemaObject.Theme;
			 _aboutCompanyUrl = schemaObject.AboutCompanyUrl;
			 _supportUrl = schemaObject.SupportUrl;
			 _signUpUrl = schemaObject.SignUpUrl;
			 _forgotUserNameOrPasswordURL = schemaObject.ForgotUserNameOrPasswordURL;
			  
			// Runs only after every field has its new value, so the hook sees a fully populated
			// view.
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Creates a BrandingSettings view of a server object at the URL <see cref="Resource#href"/>. 
		/// </summary>
		/// <param name="href"> URL to resource. </param>
		/// <param name="client"> the client used to get server object when the view is instantiated. </param>
		public BrandingSettings(String href, CloudClient client) : base(href, client) {
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public BrandingSettings() {
		}
		
		/// <summary>
		/// Gets and sets the Company Name.
		/// </summary>
	    public string CompanyName {
	      get {
	        return _companyName;
	      }
	      set {
	        _companyName = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets the Theme.
		/// </summary>
	    public String Theme {
	      get {
	        return _theme;
	      }
	      set {
	        _theme = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets AboutCompanyUrl.
		/// </summary>
	    public string AboutCompanyUrl {
	      get {
	        return _aboutCompanyUrl;
	      }
	      set {
	        _aboutCompanyUrl = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets SupportUrl.
		/// </summary>
	    public string SupportUrl {
	      get {
	        return _supportUrl;
	      }
	      set {
	        _supportUrl = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets SignUpUrl.
		/// </summary>
	    public string SignUpUrl {
	      get {
	        return _signUpUrl;
	      }
	      set {
	        _signUpUrl = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets ForgotUserNameOrPasswordURL.
		/// </summary>
	    public string ForgotUserNameOrPasswordURL {
	      get {
	        return _forgotUserNameOrPasswordURL;
	      }
	      set {
	        _forgotUserNameOrPasswordURL = value;
	      }
	    }  

        /// <summary>
        /// Builds a new BrandingSettingsType on every call, so changes made to the result do not
        /// reach this view, and setting the view's properties afterwards does not change an earlier
        /// result.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		BrandingSettingsType schemaObject = new BrandingSettingsType();
		
		schemaObject.type = this.Type;
		schemaObject.href = this.Href;
			schemaObject.AnyAttr = this.AnyAttr;
			  // A null array stays null in the output, while an empty array gives an empty one;
			  // each element is converted by its own GetSchemaObject and cast, so an element whose
			  // schema object is not a VCloudExtensionType throws InvalidCastException here.
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			  // Links are rebuilt the same way as the extensions: null stays null, and each link
			  // view supplies its own LinkType.
			  if (this.Link != null) {
				schemaObject.Link = new LinkType[this.Link.Length];
				for (int i = 0; i < this.Link.Length; i++) {
				  schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
				}
			  }
			   
		schemaObject.CompanyName = this.CompanyName;
		schemaObject.Theme = this.Theme;
		schemaObject.AboutCompanyUrl = this.AboutCompanyUrl;
		schemaObject.SupportUrl = this.SupportUrl;
		schemaObject.SignUpUrl = this.SignUpUrl;
		schemaObject.ForgotUserNameOrPasswordURL = this.ForgotUserNameOrPasswordURL;
		
			return schemaObject;
		}
		
		/// <summary>
		/// Reloads this same instance in place from GetHref(), overwriting any local edits that
		/// have not been sent with UpdateServerData.
		/// </summary>
		public override void UpdateViewData() {
		BrandingSettingsType schemaObjectData;
			try {
				schemaObjectData = Client.RestClient.GetForObject<BrandingSettingsType>(GetHref());
			} catch (Exception e) {
				throw Views.Util.ExceptionUtil.ConvertException(e, Client);
			}
			// Kept outside the try, so only failures of the GET are converted by ExceptionUtil; an
			// error while populating propagates unchanged.
			PopulateFromSchemaObject(schemaObjectData, Client);
		}

#region Link Relations Methods

        /// <summary>
        /// Updates the resource on the server with the data present in the data type object. 
        /// </summary>
        /// <returns>The updated BrandingSettings.</returns>
		public BrandingSettings UpdateServerData () {

			// The body of the PUT is taken from the current property values through
			// GetSchemaObject, so the whole object is sent, not only the changed fields.
			BrandingSettingsType schemaObjectData = (BrandingSettingsType) GetSchemaObject();
			
			// Receives the schema object before the request callback wraps it, which is the last
			// point at which the payload can be adjusted.
			BeforeUpdateServerData(schemaObjectData);
			// The callback serializes the body with the RestClient's own message converters, and
			// the extractor reads the response back into a BrandingSettingsType with the same
			// converters.
			var requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObjectData, typeof(BrandingSettingsType), Client.RestClient.MessageConverters);
			var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<BrandingSettingsType>(Client.RestClient.MessageConverters);
			BrandingSettingsType updatedFormObject;
			try {
			   // Sends the PUT to Href, not GetHref(); the server's reply is the object
			   // deserialized by the extractor.
			   updatedFormObject = Client.RestClient.Execute<BrandingSettingsType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
			} catch (Exception e) {
			    throw Views.Util.ExceptionUtil.ConvertException(e, Client);
			}
			// The server's reply is returned as a new view; this instance keeps its pre-update
			// field values, so callers should use the returned object.
			BrandingSettings updatedFormView = new BrandingSettings(updatedFormObject, Client);
			return updatedFormView;
		}

#endregion

	}
	#endregion BrandingSettings
	#region Capabilities
	/// <summary>
	/// Specifies the supported capabilities of the vAppTemplate.
	/// </summary>
	public class Capabilities : VCloudExtensible {
	  /// <summary>
	  /// Held as a view object; null when the schema object had none, and then GetSchemaObject
	  /// leaves the schema field unset.
	  /// </summary>
	  private SupportedHardwareVersions _supportedHardwareVersions;
	  
        internal Capabilities (CapabilitiesType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			CapabilitiesType schemaObject = (CapabilitiesType)schemaObjectData;    
			  
			 _supportedHardwareVersions = SchemaConvertable.ConvertFromSchemaObject<SupportedHardwareVersions>(schemaObject.SupportedHardwareVersions, client);
			  
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public Capabilities() {
		}
		
		/// <summary>
		/// Gets and sets the SupportedHardwareVersions.
		/// </summary>
	    public SupportedHardwareVersions SupportedHardwareVersions {
	      get {
	        return _supportedHardwareVersions;
	      }
	      set {
	        _supportedHardwareVersions = value;
	      }
	    }  

        /// <summary>
        /// As a VCloudExtensible and not a Resource, only AnyAttr and the extensions come from the
        /// base class here; no type, href or links are written.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		CapabilitiesType schemaObject = new CapabilitiesType();
		
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			   // A null SupportedHardwareVersions leaves the schema field null rather than sending
			   // an empty element.
			   if (this.SupportedHardwareVersions != null) {
					schemaObject.SupportedHardwareVersions = (SupportedHardwareVersionsType)SupportedHardwareVersions.GetSchemaObject();
				}
			
			return schemaObject;
		}
    }
	#endregion Capabilities
	#region Capacity
	/// <summary>
	/// View of a capacity value with its units, an optional allocated amount and a required limit.
	/// </summary>
	public class Capacity : VCloudExtensible {
	  private string _units;
	  /// <summary>
	  /// Nullable so that it can stand for the schema's Allocated plus AllocatedSpecified pair:
	  /// null means not specified.
	  /// </summary>
	  private long? _allocated;
	  /// <summary>
	  /// Not nullable, so Limit is always copied in both directions and is always written to the
	  /// schema object.
	  /// </summary>
	  private long _limit;
	  
        internal Capacity (CapacityType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			CapacityType schemaObject = (CapacityType)schemaObjectData;    
			  
			 _units = schemaObject.Units;
			 // When AllocatedSpecified is false the field is not touched, so on a new view
			 // Allocated stays null, and GetSchemaObject turns that back into AllocatedSpecified =
			 // false.
			 if(schemaObject.AllocatedSpecified)
			        _allocated = schemaObject.Allocated;
			 _limit = schemaObject.Limit;
			  
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public Capacity() {
		}
		
		/// <summary>
		/// Gets and sets the Units.
		/// </summary>
	    public string Units {
	      get {
	        return _units;
	      }
	      set {
	        _units = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets the Allocated.
		/// </summary>
	    public long? Allocated {
	      get {
	        return _allocated;
	      }
	      set {
	        _allocated = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets the Limit.
		/// </summary>
	    public long Limit {
	      get {
	        return _limit;
	      }
	      set {
	        _limit = value;
	      }
	    }  

        internal override System.Object GetSchemaObject()
		{
		CapacityType schemaObject = new CapacityType();
		
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			   
		schemaObject.Units = this.Units;
			
	    // For example Allocated = 2048 gives schema Allocated 2048 with AllocatedSpecified true,
	    // while null only sets AllocatedSpecified false and leaves the schema's Allocated value as
	    // the new object has it.
	    if(this.Allocated!= null){
		   schemaObject.Allocated = (long) this.Allocated;
		   schemaObject.AllocatedSpecified = true;
		} else
		   schemaObject.AllocatedSpecified = false;

		schemaObject.Limit = this.Limit;
		
			return schemaObject;
		}
    }
	#endregion Capacity
	#region CapacityWithUsage
	/// <summary>
	/// Extends Capacity with the optional Used and Overhead amounts, each kept as a nullable long
	/// for the matching Specified flag.
	/// </summary>
	public class CapacityWithUsage : Capacity {
	  private long? _used;
	  private long? _overhead;
	  
        internal CapacityWithUsage (CapacityWithUsageType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		/// <summary>
		/// The base call fills Units, Allocated and Limit before Used and Overhead are read from
		/// the same schema object.
		/// </summary>
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			CapacityWithUsageType schemaObject = (CapacityWithUsageType)schemaObjectData;    
			  
			 // Each value is taken only when its Specified flag is set; otherwise the field keeps
			 // its value, which is null on a new view.
			 if(schemaObject.UsedSpecified)
			        _used = schemaObject.Used;
			 if(schemaObject.OverheadSpecified)
			        _overhead = schemaObject.Overhead;
			  
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public CapacityWithUsage() {
		}
		
		/// <summary>
		/// Gets and sets the Used.
		/// </summary>
	    public long? Used {
	      get {
	        return _used;
	      }
	      set {
	        _used = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets the Overhead.
		/// </summary>
	    public long? Overhead {
	      get {
	        return _overhead;
	      }
	      set {
	        _overhead = value;
	      }
	    }  

        /// <summary>
        /// Copies the Capacity fields itself instead of calling base.GetSchemaObject, because that
        /// method builds a plain CapacityType rather than the CapacityWithUsageType needed here.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		CapacityWithUsageType schemaObject = new CapacityWithUsageType();
		
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			   
		((CapacityType)schemaObject).Units = this.Units;
			
	    // Same mapping as in Capacity: a null Allocated clears AllocatedSpecified, a value sets
	    // it.
	    if(this.Allocated!= null){
		   ((CapacityType)schemaObject).Allocated = (long) this.Allocated;
		   ((CapacityType)schemaObject).AllocatedSpecified = true;
		} else
		   ((CapacityType)schemaObject).AllocatedSpecified = false;

		((CapacityType)schemaObject).Limit = this.Limit;
		
	    // Used and Overhead follow the same rule, for example Used = 512 and Overhead = null give
	    // Used 512, UsedSpecified true and OverheadSpecified false.
	    if(this.Used!= null){
		   schemaObject.Used = (long) this.Used;
		   schemaObject.UsedSpecified = true;
		} else
		   schemaObject.UsedSpecified = false;

	    if(this.Overhead!= null){
		   schemaObject.Overhead = (long) this.Overhead;
		   schemaObject.OverheadSpecified = true;
		} else
		   schemaObject.OverheadSpecified = false;

		
			return schemaObject;
		}
    }
	#endregion CapacityWithUsage
	#region Params
	/// <summary>
	/// Base view for request parameter objects, holding a name and a description next to the
	/// extension data.
	/// </summary>
	public class Params : VCloudExtensible {
	  private string _name;
	  private string _description;
	  
        internal Params (ParamsType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			ParamsType schemaObject = (ParamsType)schemaObjectData;    
			  
			 // The schema member is the lower-case name, which is mapped to and from the Name
			 // property.
			 _name = schemaObject.name;
			 _description = schemaObject.Description;
			  
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public Params() {
		}
		
		/// <summary>
		/// Gets and sets the Name.
		/// </summary>
	    public string Name {
	      get {
	        return _name;
	      }
	      set {
	        _name = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets the Description.
		/// </summary>
	    public string Description {
	      get {
	        return _description;
	      }
	      set {
	        _description = value;
	      }
	    }  

        /// <summary>
        /// Writes name, AnyAttr, extensions and description; no href or type are sent because this
        /// class derives from VCloudExtensible.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		ParamsType schemaObject = new ParamsType();
		
		schemaObject.name = this.Name;
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			   
		schemaObject.Description = this.Description;
		
			return schemaObject;
		}
    }
	#endregion Params
	#region CaptureVAppParams
	/// <summary>
	/// Parameters for capturing a VAppTemplate from a VApp.
	/// </summary>
	public class CaptureVAppParams : Params {
	  /// <summary>
	  /// Mirrors the schema's Items array, with each entry held as an OvfEnvelopeSection view.
	  /// </summary>
	  private Reference _source;
	  private OvfEnvelopeSection[] _section;
	  
        internal CaptureVAppParams (CaptureVAppParamsType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			CaptureVAppParamsType schemaObject = (CaptureVAppParamsType)schemaObjectData;    
			  
			 _source = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Source, client);
			  // A null Items array leaves _section as it was (null on a new view); otherwise a new
			  // array of the same length is built, one converted view per entry.
			  if (schemaObject.Items != null) {
			    _section = new OvfEnvelopeSection[schemaObject.Items.Length];
				for (int i=0; i< schemaObject.Items.Length; i++){
				    _section[i] = SchemaConvertable.ConvertFromSchemaObject<OvfEnvelopeSection>(schemaObject.Items[i], client);
				 }
			  }        
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public CaptureVAppParams() {
		}
		
		/// <summary>
		/// Gets and sets the Source.
		/// </summary>
	    public Reference Source {
	      get {
	        return _source;
	      }
	      set {
	        _source = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets the Section.
		/// </summary>
	    public OvfEnvelopeSection[] Section {
	      get {
	        return _section;
	      }
	      set {
	        _section = value;
	      }
	    }  

        /// <summary>
        /// Rebuilds the inherited Params fields here as well, then adds Source and the sections.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		CaptureVAppParamsType schemaObject = new CaptureVAppParamsType();
		
		((ParamsType)schemaObject).name = this.Name;
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			   
		((ParamsType)schemaObject).Description = this.Description;
			   if (this.Source != null) {
					schemaObject.Source = (ReferenceType)Source.GetSchemaObject();
				}
				   // Section is written back into Items; each view's schema object is cast to
				   // Section_Type, so an entry that produces another type throws
				   // InvalidCastException.
				   if (this.Section != null) {
					 schemaObject.Items =  new Section_Type[this.Section.Length];
					 for (int i = 0; i < this.Section.Length; i++) {
						schemaObject.Items[i] = (Section_Type)this.Section[i].GetSchemaObject();
					 }
				  }
			
		return schemaObject;
		}
    }
	#endregion CaptureVAppParams
	#region CatalogItem
	/// <summary>
	/// Specifies what kind of catalog item a catalog item is.  An item can be a
	/// vAppTemplate, a VM, or media.  It can also be an item that the catalog
	/// administrator has created to describe a missing catalog item.  This type of
	/// catalog item may be missing from the catalog if the catalog item was inserted
	/// in error, or if it was removed without first removing it from the catalog.
	/// </summary>
	public class CatalogItem : Entity {
	  /// <summary>
	  /// Reference to the catalogued object; the sibling Property array holds the item's property
	  /// views and is null when the server sent none.
	  /// </summary>
	  private Reference _entity;
	  private Property[] _property;
	  
        internal CatalogItem (CatalogItemType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		/// <summary>
		/// Runs after Entity's own population, which supplies id, name, description and tasks,
		/// before Entity and Property are read here.
		/// </summary>
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			CatalogItemType schemaObject = (CatalogItemType)schemaObjectData;    
			  
			 _entity = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Entity, client);
			  if (schemaObject.Property != null) {
			    _property = new Property[schemaObject.Property.Length];
				for (int i=0; i< schemaObject.Property.Length; i++){
				    _property[i] = SchemaConvertable.ConvertFromSchemaObject<Property>(schemaObject.Property[i], client);
				 }
			  }        
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Creates a CatalogItem view of a server object at the URL <see cref="Resource#href"/>. 
		/// </summary>
		/// <param name="href"> URL to resource. </param>
		/// <param name="client"> the client used to get server object when the view is instantiated. </param>
		public CatalogItem(String href, CloudClient client) : base(href, client) {
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public CatalogItem() {
		}
		
		/// <summary>
		/// Gets and sets the Entity.
		/// </summary>
	    public Reference Entity {
	      get {
	        return _entity;
	      }
	      set {
	        _entity = value;
	      }
	    }
		
		/// <summary>
		/// Gets and sets the Property.
		/// </summary>
	    public Property[] Property {
	      get {
	        return _property;
	      }
	      set {
	        _property = value;
	      }
	    }  

        /// <summary>
        /// Besides the Resource fields (type, href, links) this also writes the Entity fields id,
        /// name, description and tasks, then the reference and properties.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		CatalogItemType schemaObject = new CatalogItemType();
		
		((EntityType)schemaObject).id = this.Id;
		((EntityType)schemaObject).name = this.Name;
		((ResourceType)schemaObject).type = this.Type;
		((ResourceType)schemaObject).href = this.Href;
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			  if (this.Link != null) {
				schemaObject.Link = new LinkType[this.Link.Length];
				for (int i = 0; i < this.Link.Length; i++) {
				  schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
				}
			  }
			   
		schemaObject.Description = this.Description;
			   // Each nested object is written only when present, so a null Tasks, Entity or
			   // Property leaves that schema member null.
			   if (this.Tasks != null) {
					schemaObject.Tasks = (TasksInProgressType)Tasks.GetSchemaObject();
				}
				   if (this.Entity != null) {
					schemaObject.Entity = (ReferenceType)Entity.GetSchemaObject();
				}
				   if (this.Property != null) {
					 schemaObject.Property =  new PropertyType[this.Property.Length];
					 for (int i = 0; i < this.Property.Length; i++) {
						schemaObject.Property[i] = (PropertyType)this.Property[i].GetSchemaObject();
					 }
				  }
			
		return schemaObject;
		}
		
		/// <summary>
		/// Replaces this view's data with a fresh GET from GetHref(); local edits not yet sent are
		/// lost.
		/// </summary>
		public override void UpdateViewData() {
		CatalogItemType schemaObjectData;
			try {
				schemaObjectData = Client.RestClient.GetForObject<CatalogItemType>(GetHref());
			} catch (Exception e) {
				throw Views.Util.ExceptionUtil.ConvertException(e, Client);
			}
			PopulateFromSchemaObject(schemaObjectData, Client);
		}

#region Link Relations Methods

        //method name: createCatalogItemMetadata, link rel: down:catalogItem:metadata
		public virtual Task CreateMetadata_Task(Metadata metadata) {
		// The metadata view is converted to its schema form before sending; the view passed in is
		// not modified.
		MetadataType requestData = CommonUtils.ConvertSingleObjectToSchemaObject<MetadataType>(metadata);
		TaskType scheamOutObj;
		// The URL is composed from the client's base address, this item's Href and the operation
		// template, so it depends on Href being set.
		String requestUrl = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/catalogItem/{id}/metadata");
		try {
			// The POST returns a TaskType rather than the metadata, since the server handles the
			// change as a task.
			scheamOutObj = Client.RestClient.PostForObject<TaskType>(requestUrl, requestData);
		} catch (Exception e) {
			throw Views.Util.ExceptionUtil.ConvertException(e, Client);  
		}
		 // The task is wrapped in a view bound to the same client so the caller can follow or wait
		 // on it.
		 Task retView = new Task(scheamOutObj, Client);
			return retView;
		}

		/// <summary>
		/// Blocking form of CreateMetadata_Task: it calls Wait on the returned task view and
		/// returns only after that call does.
		/// </summary>
		public void CreateMetadata(Metadata metadata) {
			Task taskView = CreateMetadata_Task(metadata);
			taskView.Wait();
		}

		/// <summary>
		/// Sends a DELETE to this item's Href; the view itself is left unchanged afterwards.
		/// </summary>
		public void Delete() {
		String requestUrl = this.Href;
			try {
				Client.RestClient.Delete(requestUrl);
			} catch (Exception e) {
				throw Views.Util.ExceptionUtil.ConvertException(e, Client);
			}
		}

        /// <summary>
        /// Updates the resource on the server with the data present in the data type object. 
        /// </summary>
        /// <returns>The updated CatalogItem.</returns>
		public CatalogItem UpdateServerData () {

			// Same PUT sequence as BrandingSettings.UpdateServerData: current properties become
			// the body, the hook runs, and the server's reply becomes a new CatalogItem while this
			// instance stays as it was.
			CatalogItemType schemaObjectData = (CatalogItemType) GetSchemaObject();
			
			BeforeUpdateServerData(schemaObjectData);
			var requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObjectData, typeof(CatalogItemType), Client.RestClient.MessageConverters);
			var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<CatalogItemType>(Client.RestClient.MessageConverters);
			CatalogItemType updatedFormObject;
			try {
			   updatedFormObject = Client.RestClient.Execute<CatalogItemType>(Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
			} catch (Exception e) {
			    throw Views.Util.ExceptionUtil.ConvertException(e, Client);
			}
			CatalogItem updatedFormView = new CatalogItem(updatedFormObject, Client);
			return updatedFormView;
		}

		/// <summary>
		/// The metadata URL is derived from Href; the client builds the view, and the cast to
		/// Metadata sits inside the try, so a cast failure is also passed through ConvertException.
		/// </summary>
		public virtual Metadata GetMetadata() {
				String requestUrl = CommonUtils.BuildUrl(Href, "/metadata");
				try {
					return (Metadata) Client.GetView(requestUrl);
				} catch (Exception e) {
					throw Views.Util.ExceptionUtil.ConvertException(e, Client);
				}
		}

#endregion

	}
	#endregion CatalogItem
	#region CatalogItems
	/// <summary>
	/// Specifies a set of CatalogItem objects that are returned by a
	/// query for catalog item references.
	/// </summary>
	public class CatalogItems : VCloudExtensible {
	  /// <summary>
	  /// References to catalog items, with each schema reference converted to a Reference view.
	  /// </summary>
	  private Reference[] _catalogItem;
	  
        internal CatalogItems (CatalogItemsType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			CatalogItemsType schemaObject = (CatalogItemsType)schemaObjectData;    
			  // A null list from the server clears the previous _catalogItem; an empty list yields
			  // an empty array.
			  _catalogItem = null;
			  if (schemaObject.CatalogItem != null) {
			    _catalogItem = new Reference[schemaObject.CatalogItem.Length];
				for (int i=0; i< schemaObject.CatalogItem.Length; i++){
				    _catalogItem[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.CatalogItem[i], client);
				 }
			  }        
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public CatalogItems() {
		}
		
		/// <summary>
		/// Gets and sets the CatalogItem.
		/// </summary>
	    public Reference[] CatalogItem {
	      get {
	        return _catalogItem;
	      }
	      set {
	        _catalogItem = value;
	      }
	    }  

        /// <summary>
        /// Each Reference view supplies its own ReferenceType; a null array stays null in the
        /// output.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		CatalogItemsType schemaObject = new CatalogItemsType();
		
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			   if (this.CatalogItem != null) {
					 schemaObject.CatalogItem =  new ReferenceType[this.CatalogItem.Length];
					 for (int i = 0; i < this.CatalogItem.Length; i++) {
						schemaObject.CatalogItem[i] = (ReferenceType)this.CatalogItem[i].GetSchemaObject();
					 }
				  }
			
		return schemaObject;
		}
    }
	#endregion CatalogItems
	#region CatalogsList
	/// <summary>
	/// List of catalog references held as Reference views, with the same conversion in both
	/// directions as CatalogItems.
	/// </summary>
	public class CatalogsList : VCloudExtensible {
	  private Reference[] _catalogReference;
	  
        internal CatalogsList (CatalogsListType schemaObject, CloudClient client) 
			: base (schemaObject, client){
			PopulateFromSchemaObject(schemaObject, client);	
		}
		
		internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client) {
			base.PopulateFromSchemaObject(schemaObjectData, client);
			CatalogsListType schemaObject = (CatalogsListType)schemaObjectData;    
			  // The same null-versus-empty rule as CatalogItems applies: absent clears the old
			  // array, empty gives an empty one.
			  _catalogReference = null;
			  if (schemaObject.CatalogReference != null) {
			    _catalogReference = new Reference[schemaObject.CatalogReference.Length];
				for (int i=0; i< schemaObject.CatalogReference.Length; i++){
				    _catalogReference[i] = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.CatalogReference[i], client);
				 }
			  }        
			AfterUpdateFromServer();
		}

       /// <summary>
		/// Default constructor
		/// </summary>
	    public CatalogsList() {
		}
		
		/// <summary>
		/// Gets and sets the CatalogReference.
		/// </summary>
	    public Reference[] CatalogReference {
	      get {
	        return _catalogReference;
	      }
	      set {
	        _catalogReference = value;
	      }
	    }  

        /// <summary>
        /// Writes AnyAttr and extensions, then rebuilds CatalogReference one element at a time from
        /// each view's GetSchemaObject.
        /// </summary>
        internal override System.Object GetSchemaObject()
		{
		CatalogsListType schemaObject = new CatalogsListType();
		
			schemaObject.AnyAttr = this.AnyAttr;
			  if (this.VCloudExtension != null) {
				schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
				for (int i = 0; i < this.VCloudExtension.Length; i++) {
				  schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
				}
		  	  }
			   if (this.CatalogReference != null) {
					 schemaObject.CatalogReference =  new ReferenceType[this.CatalogReference.Length];
					 for (int i = 0; i < this.CatalogReference.Length; i++) {
						schemaObject.CatalogReference[i] = (ReferenceType)CatalogReference[i].GetSchemaObject();
					 }
				  }
			
		return schemaObject;
		}
    }
	#endregion CatalogsList
}

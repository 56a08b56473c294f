/*
 * Views over five OVF envelope sections: network, operating system, EULA, install and product. The
 * schema constructor hands the object to the base class and then to PopulateFromSchemaObject. That
 * method chains to OvfEnvelopeSection's populate, converts nested messages, strings and arrays
 * into views, and ends with AfterUpdateFromServer. GetSchemaObject goes the other way: it builds a
 * new schema object and writes the inherited required, AnyAttr and Info before the section's own
 * members, skipping null nested views. The href constructors only reach the base class and fill
 * nothing here.
 */
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views {
   /// <summary>
   /// Represents the NetworkSection_Type element. Describes the logical networks used in the package.
   /// </summary>
   public class OvfNetworkSection : OvfEnvelopeSection {
      /// <summary>
      /// Elements are view objects: inside this namespace the unqualified name binds to the view
      /// type ahead of the using directive, which is why the schema type is written with its
      /// namespace when writing back.
      /// </summary>
      private NetworkSection_TypeNetwork[] _network;
      public NetworkSection_TypeNetwork[] Network {
         get { return _network; }
         set { _network = value; }
      }


      private System.Xml.XmlElement[] _any;
      public System.Xml.XmlElement[] Any {
         get { return _any; }
         set { _any = value; }
      }

      /// <summary>
      /// Hands the object to the base constructor first, then fills this section's fields from the
      /// same object.
      /// </summary>
      internal OvfNetworkSection(global::EvteTo.VimAutomation.Cloud.Schema.NetworkSection_Type schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         // Runs the envelope-section populate first, on the same object, before the cast to
         // NetworkSection_Type.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         global::EvteTo.VimAutomation.Cloud.Schema.NetworkSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.NetworkSection_Type) schemaObjectData;
         // A missing Network array leaves _network unassigned; two schema networks become a
         // two-element array of views in the same order.
         if (schemaObj.Network != null) {
            _network = new NetworkSection_TypeNetwork[schemaObj.Network.Length];
            for (int i = 0; i < schemaObj.Network.Length; i++) {
               _network[i] = SchemaConvertable.ConvertFromSchemaObject<NetworkSection_TypeNetwork>(schemaObj.Network[i], client);
            }
         }
         // Shared with the schema object, not copied.
         _any = schemaObj.Any;
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Only the base class uses the href; no section data is read here, so the section's own
      /// fields stay at their defaults until populated.
      /// </summary>
      public OvfNetworkSection(string href, CloudClient client)
            : base(href, client) {
      }

      public OvfNetworkSection() {
      }

      internal override object GetSchemaObject() {
         global::EvteTo.VimAutomation.Cloud.Schema.NetworkSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.NetworkSection_Type();
         // Inherited members go first; Info is converted only when set, because a null Info would
         // throw at its GetSchemaObject call.
         schemaObj.required = this.Required;
         schemaObj.AnyAttr = this.AnyAttr;
         if (this.Info != null) {
            schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
         }
         // Each element must be non-null, since a null entry throws NullReferenceException at its
         // GetSchemaObject call.
         if (this.Network != null) {
            schemaObj.Network = new global::EvteTo.VimAutomation.Cloud.Schema.NetworkSection_TypeNetwork[this.Network.Length];
            for (int i = 0; i < this.Network.Length; i++) {
               schemaObj.Network[i] = (global::EvteTo.VimAutomation.Cloud.Schema.NetworkSection_TypeNetwork) this.Network[i].GetSchemaObject();
            }
         }
         // The view and the new schema object end up sharing one Any array.
         schemaObj.Any = this.Any;
         return schemaObj;
      }
   }

   /// <summary>
   /// Represents the OperatingSystemSection_Type element. Specifies the operating system installed in the virtual machine.
   /// </summary>
   public class OvfOperatingSystemSection : OvfEnvelopeSection {
      private OvfMsg _description;
      public OvfMsg Description {
         get { return _description; }
         set { _description = value; }
      }

      /// <summary>
      /// A ushort, so it is copied by value in both directions and is 0 on a new object.
      /// </summary>
      private ushort _id;
      public ushort Id {
         get { return _id; }
         set { _id = value; }
      }

      private string _version;
      public string Version {
         get { return _version; }
         set { _version = value; }
      }


      private System.Xml.XmlElement[] _any;
      public System.Xml.XmlElement[] Any {
         get { return _any; }
         set { _any = value; }
      }

      internal OvfOperatingSystemSection(global::EvteTo.VimAutomation.Cloud.Schema.OperatingSystemSection_Type schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         global::EvteTo.VimAutomation.Cloud.Schema.OperatingSystemSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.OperatingSystemSection_Type) schemaObjectData;
         // Description becomes an OvfMsg view converted with the same client; id and version are
         // copied directly.
         _description = SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObj.Description, client);
         _id = schemaObj.id;
         // version is a plain string here, unlike the product section's Version, which is a
         // CimString.
         _version = schemaObj.version;
         _any = schemaObj.Any;
         AfterUpdateFromServer();
      }

      public OvfOperatingSystemSection(string href, CloudClient client)
            : base(href, client) {
      }

      public OvfOperatingSystemSection() {
      }

      internal override object GetSchemaObject() {
         global::EvteTo.VimAutomation.Cloud.Schema.OperatingSystemSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.OperatingSystemSection_Type();
         schemaObj.required = this.Required;
         schemaObj.AnyAttr = this.AnyAttr;
         if (this.Info != null) {
            schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
         }
         // Skipped when null, so the schema member stays as the new object has it.
         if (this.Description != null) {
            schemaObj.Description = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Description.GetSchemaObject();
         }
         // id is always written, so a view whose Id was never set writes 0.
         schemaObj.id = this.Id;
         schemaObj.version = this.Version;
         schemaObj.Any = this.Any;
         return schemaObj;
      }
   }

   /// <summary>
   /// Represents the EulaSection_Type element. Holds the license agreement of the package.
   /// </summary>
   public class OvfEulaSection : OvfEnvelopeSection {
      /// <summary>
      /// The license text; it is written back only when non-null.
      /// </summary>
      private OvfMsg _license;
      public OvfMsg License {
         get { return _license; }
         set { _license = value; }
      }


      private System.Xml.XmlElement[] _any;
      public System.Xml.XmlElement[] Any {
         get { return _any; }
         set { _any = value; }
      }

      internal OvfEulaSection(global::EvteTo.VimAutomation.Cloud.Schema.EulaSection_Type schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         global::EvteTo.VimAutomation.Cloud.Schema.EulaSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.EulaSection_Type) schemaObjectData;
         // Only License and Any belong to this section; everything else this section writes back
         // comes from inherited properties.
         _license = SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObj.License, client);
         _any = schemaObj.Any;
         AfterUpdateFromServer();
      }

      public OvfEulaSection(string href, CloudClient client)
            : base(href, client) {
      }

      public OvfEulaSection() {
      }

      internal override object GetSchemaObject() {
         global::EvteTo.VimAutomation.Cloud.Schema.EulaSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.EulaSection_Type();
         schemaObj.required = this.Required;
         schemaObj.AnyAttr = this.AnyAttr;
         if (this.Info != null) {
            schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
         }
         if (this.License != null) {
            schemaObj.License = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.License.GetSchemaObject();
         }
         schemaObj.Any = this.Any;
         return schemaObj;
      }
   }

   /// <summary>
   /// Represents the InstallSection_Type element. Specifies that the virtual machine needs to be booted once to install or configure the guest software.
   /// </summary>
   public class OvfInstallSection : OvfEnvelopeSection {
      /// <summary>
      /// Copied by value in both directions; 0 on a new object.
      /// </summary>
      private ushort _initialBootStopDelay;
      public ushort InitialBootStopDelay {
         get { return _initialBootStopDelay; }
         set { _initialBootStopDelay = value; }
      }


      private System.Xml.XmlElement[] _any;
      public System.Xml.XmlElement[] Any {
         get { return _any; }
         set { _any = value; }
      }

      internal OvfInstallSection(global::EvteTo.VimAutomation.Cloud.Schema.InstallSection_Type schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         global::EvteTo.VimAutomation.Cloud.Schema.InstallSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.InstallSection_Type) schemaObjectData;
         _initialBootStopDelay = schemaObj.initialBootStopDelay;
         _any = schemaObj.Any;
         AfterUpdateFromServer();
      }

      public OvfInstallSection(string href, CloudClient client)
            : base(href, client) {
      }

      public OvfInstallSection() {
      }

      internal override object GetSchemaObject() {
         global::EvteTo.VimAutomation.Cloud.Schema.InstallSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.InstallSection_Type();
         schemaObj.required = this.Required;
         schemaObj.AnyAttr = this.AnyAttr;
         if (this.Info != null) {
            schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
         }
         // Written unconditionally, unlike the nullable nested members above.
         schemaObj.initialBootStopDelay = this.InitialBootStopDelay;
         schemaObj.Any = this.Any;
         return schemaObj;
      }
   }

   /// <summary>
   /// Represents the ProductSection_Type element. Describes the product installed in the virtual machine and its properties.
   /// </summary>
   public class OvfProductSection : OvfEnvelopeSection {
      private OvfMsg _product;
      public OvfMsg Product {
         get { return _product; }
         set { _product = value; }
      }

      private OvfMsg _vendor;
      public OvfMsg Vendor {
         get { return _vendor; }
         set { _vendor = value; }
      }

      private CimString _version;
      public CimString Version {
         get { return _version; }
         set { _version = value; }
      }

      private CimString _fullVersion;
      public CimString FullVersion {
         get { return _fullVersion; }
         set { _fullVersion = value; }
      }

      private CimString _productUrl;
      public CimString ProductUrl {
         get { return _productUrl; }
         set { _productUrl = value; }
      }

      private CimString _vendorUrl;
      public CimString VendorUrl {
         get { return _vendorUrl; }
         set { _vendorUrl = value; }
      }

      private CimString _appUrl;
      public CimString AppUrl {
         get { return _appUrl; }
         set { _appUrl = value; }
      }

      /// <summary>
      /// View objects for the icons; the schema type of the same name is spelled out with its
      /// namespace when writing back.
      /// </summary>
      private ProductSection_TypeIcon[] _icon;
      public ProductSection_TypeIcon[] Icon {
         get { return _icon; }
         set { _icon = value; }
      }

      /// <summary>
      /// Categories (OvfMsg) and properties (ProductSection_TypeProperty) in document order.
      /// </summary>
      private SchemaConvertable[] _items;
      /// <summary>
      /// Converted and written back element by element, so the mixed order of categories and
      /// properties survives a round trip.
      /// </summary>
      public SchemaConvertable[] Items {
         get { return _items; }
         set { _items = value; }
      }

      private string _class;
      public string Class {
         get { return _class; }
         set { _class = value; }
      }

      private string _instance;
      public string Instance {
         get { return _instance; }
         set { _instance = value; }
      }


      internal OvfProductSection(global::EvteTo.VimAutomation.Cloud.Schema.ProductSection_Type schemaObject, CloudClient client)
            : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         global::EvteTo.VimAutomation.Cloud.Schema.ProductSection_Type schemaObj = (global::EvteTo.VimAutomation.Cloud.Schema.ProductSection_Type) schemaObjectData;
         // Product and Vendor become OvfMsg views and the version and URL members become CimString
         // views, all converted through ConvertFromSchemaObject with the same client.
         _product = SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObj.Product, client);
         _vendor = SchemaConvertable.ConvertFromSchemaObject<OvfMsg>(schemaObj.Vendor, client);
         _version = SchemaConvertable.ConvertFromSchemaObject<CimString>(schemaObj.Version, client);
         _fullVersion = SchemaConvertable.ConvertFromSchemaObject<CimString>(schemaObj.FullVersion, client);
         _productUrl = SchemaConvertable.ConvertFromSchemaObject<CimString>(schemaObj.ProductUrl, client);
         _vendorUrl = SchemaConvertable.ConvertFromSchemaObject<CimString>(schemaObj.VendorUrl, client);
         _appUrl = SchemaConvertable.ConvertFromSchemaObject<CimString>(schemaObj.AppUrl, client);
         // Icon and Items are each left unassigned when the schema array is missing; otherwise
         // they are rebuilt index for index, so Items [category, property, property] yields three
         // views in that order.
         if (schemaObj.Icon != null) {
            _icon = new ProductSection_TypeIcon[schemaObj.Icon.Length];
            for (int i = 0; i < schemaObj.Icon.Length; i++) {
               _icon[i] = SchemaConvertable.ConvertFromSchemaObject<ProductSection_TypeIcon>(schemaObj.Icon[i], client);
            }
         }
         if (schemaObj.Items != null) {
            _items = new SchemaConvertable[schemaObj.Items.Length];
            for (int i = 0; i < schemaObj.Items.Length; i++) {
               // The common base type is the target, so each element becomes whatever view the
               // conversion yields for its schema type; the array type itself does not limit which
               // kinds may appear.
               _items[i] = SchemaConvertable.ConvertFromSchemaObject<SchemaConvertable>(schemaObj.Items[i], client);
            }
         }
         // class and instance are plain strings, copied as they are.
         _class = schemaObj.@class;
         _instance = schemaObj.instance;
         AfterUpdateFromServer();
      }

      /// <summary>
      /// As in the other sections, the href form fills no product data.
      /// </summary>
      public OvfProductSection(string href, CloudClient client)
            : base(href, client) {
      }

      public OvfProductSection() {
      }

      /// <summary>
      /// Builds a fresh ProductSection_Type on each call and only reads the view, so writing it
      /// back leaves the view unchanged.
      /// </summary>
      internal override object GetSchemaObject() {
         global::EvteTo.VimAutomation.Cloud.Schema.ProductSection_Type schemaObj = new global::EvteTo.VimAutomation.Cloud.Schema.ProductSection_Type();
         schemaObj.required = this.Required;
         schemaObj.AnyAttr = this.AnyAttr;
         if (this.Info != null) {
            schemaObj.Info = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Info.GetSchemaObject();
         }
         // Each optional member is written only when set: Product and Vendor become Msg_Type, and
         // the version and URL strings become cimString.
         if (this.Product != null) {
            schemaObj.Product = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Product.GetSchemaObject();
         }
         if (this.Vendor != null) {
            schemaObj.Vendor = (global::EvteTo.VimAutomation.Cloud.Schema.Msg_Type) this.Vendor.GetSchemaObject();
         }
         if (this.Version != null) {
            schemaObj.Version = (global::EvteTo.VimAutomation.Cloud.Schema.cimString) this.Version.GetSchemaObject();
         }
         if (this.FullVersion != null) {
            schemaObj.FullVersion = (global::EvteTo.VimAutomation.Cloud.Schema.cimString) this.FullVersion.GetSchemaObject();
         }
         if (this.ProductUrl != null) {
            schemaObj.ProductUrl = (global::EvteTo.VimAutomation.Cloud.Schema.cimString) this.ProductUrl.GetSchemaObject();
         }
         if (this.VendorUrl != null) {
            schemaObj.VendorUrl = (global::EvteTo.VimAutomation.Cloud.Schema.cimString) this.VendorUrl.GetSchemaObject();
         }
         if (this.AppUrl != null) {
            schemaObj.AppUrl = (global::EvteTo.VimAutomation.Cloud.Schema.cimString) this.AppUrl.GetSchemaObject();
         }
         if (this.Icon != null) {
            schemaObj.Icon = new global::EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeIcon[this.Icon.Length];
            for (int i = 0; i < this.Icon.Length; i++) {
               schemaObj.Icon[i] = (global::EvteTo.VimAutomation.Cloud.Schema.ProductSection_TypeIcon) this.Icon[i].GetSchemaObject();
            }
         }
         if (this.Items != null) {
            // An object array, because the schema member holds categories and properties side by
            // side; each slot gets its element's schema object at the same index, and a null
            // element throws.
            schemaObj.Items = new object[this.Items.Length];
            for (int i = 0; i < this.Items.Length; i++) {
               schemaObj.Items[i] = this.Items[i].GetSchemaObject();
            }
         }
         // class and instance are written even when null.
         schemaObj.@class = this.Class;
         schemaObj.instance = this.Instance;
         return schemaObj;
      }
   }
}

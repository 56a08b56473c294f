using System;
using System.Linq;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <Summary>
   ///  <para>
   ///   Data object for CimBoolean values
   ///  </para>
   /// </Summary>
   public class CimBoolean : SchemaConvertable
   {   
      // Empty constructor
      public CimBoolean() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      /// <summary>
      /// Extra XML attributes carried through unchanged in both directions. They are copied by
      /// reference into the schema object, not cloned.
      /// </summary>
      public XmlAttributeCollection AnyAttr 
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }
      
      // Boolean value
      private bool _value;
      public bool Value 
      {
         get { return _value; }
         set { _value = value; }
      }

      // Constructor for internal use only
      internal CimBoolean(EvteTo.VimAutomation.Cloud.Schema.cimBoolean schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         // The base constructor runs first with the same schema object. This call then fills this
         // type's own fields.
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // This throws InvalidCastException if the caller passes any other schema type.
         EvteTo.VimAutomation.Cloud.Schema.cimBoolean schemaObject = (EvteTo.VimAutomation.Cloud.Schema.cimBoolean)schemaObjectData;
         _anyAttr = schemaObject.AnyAttr;
         Value = schemaObject.Value;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimBoolean()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }

      public override string ToString()
      {
          // Formats as "True" or "False" using bool.ToString.
          return Value.ToString();
      }
   }   
   /// <Summary>
   ///  <para>
   ///   Data object for CimChar16 values
   ///  </para>
   /// </Summary>
   public class CimChar16 : CimString
   {   
      // Empty constructor
      public CimChar16() {}

      // String value
      private string _value;
      public string Value 
      {
         get { return _value; }
         set { _value = value; }
      }

      // Constructor for internal use only
      internal CimChar16(EvteTo.VimAutomation.Cloud.Schema.cimChar16 schemaObject, CloudClient client) 
         : base ((EvteTo.VimAutomation.Cloud.Schema.cimString)schemaObject, client) {
         // The cast relies on cimChar16 being usable where a cimString is expected, so the base
         // can read the shared parts.
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         // The base populate runs first, so any field both levels set ends up with the value
         // assigned here.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimChar16 schemaObject = (EvteTo.VimAutomation.Cloud.Schema.cimChar16)schemaObjectData;
         Value = schemaObject.Value;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimChar16()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }

      public override string ToString()
      {
          // Returns null when Value was never set.
          return Value;
      }
   }   
   /// <Summary>
   ///  <para>
   ///   Data object for CimReference values
   ///  </para>
   /// </Summary>
   public class CimReference : SchemaConvertable
   {   
      // Empty constructor
      public CimReference() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr 
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }
      
      // Contains any object qualified with a non cimtype namespace
      private System.Xml.XmlElement[] _any;
      public System.Xml.XmlElement[] Any 
      {
         get { return _any; }
         set { _any = value; }
      }

      // Constructor for internal use only
      internal CimReference(EvteTo.VimAutomation.Cloud.Schema.cimReference schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimReference schemaObject = (EvteTo.VimAutomation.Cloud.Schema.cimReference)schemaObjectData;
         _anyAttr = schemaObject.AnyAttr;
         // Elements from other namespaces are passed through by reference so they survive a
         // read/write round trip.
         _any = schemaObject.Any;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimReference()
         {
            AnyAttr = AnyAttr,
            Any = Any
         };
      }

   }   
   /// <Summary>
   ///  <para>
   ///   Data object for CimUnsignedInt values
   ///  </para>
   /// </Summary>
   public class CimUnsignedInt : SchemaConvertable
   {   
      // Empty constructor
      public CimUnsignedInt() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr 
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }
      
      // Unsigned integer value
      private uint _value;
      /// <summary>
      /// The range is 0 to 4294967295. A negative number cannot be stored here.
      /// </summary>
      public uint Value 
      {
         get { return _value; }
         set { _value = value; }
      }

      // Constructor for internal use only
      internal CimUnsignedInt(EvteTo.VimAutomation.Cloud.Schema.cimUnsignedInt schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimUnsignedInt schemaObject = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedInt)schemaObjectData;
         _anyAttr = schemaObject.AnyAttr;
         Value = schemaObject.Value;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimUnsignedInt()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }

      public override string ToString()
      {
          return Value.ToString();
      }
   }   
   /// <Summary>
   ///  <para>
   ///   Data object for CimUnsignedLong values
   ///  </para>
   /// </Summary>
   public class CimUnsignedLong : SchemaConvertable
   {   
      // Empty constructor
      public CimUnsignedLong() {}

      // Any additional XML Attributes for this type
      private XmlAttributeCollection _anyAttr;
      public XmlAttributeCollection AnyAttr 
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }
      
      // Unsigned integer value
      private ulong _value;
      /// <summary>
      /// The range is 0 to 18446744073709551615.
      /// </summary>
      public ulong Value 
      {
         get { return _value; }
         set { _value = value; }
      }

      // Constructor for internal use only
      internal CimUnsignedLong(EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong schemaObject = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong)schemaObjectData;
         _anyAttr = schemaObject.AnyAttr;
         Value = schemaObject.Value;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         return new EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong()
         {
            AnyAttr = AnyAttr,
            Value = Value
         };
      }

      public override string ToString()
      {
          return Value.ToString();
      }
   }   
   /// <Summary>
   ///  <para>
   ///   Data object for CloneMediaParamsType values
   ///  </para>
   /// </Summary>
   public class CloneMediaParams : Params
   {   
      // Empty constructor
      public CloneMediaParams() {}

      // Reference to the object being cloned.
      private Reference _source;
      public Reference Source 
      {
         get { return _source; }
         set { _source = value; }
      }
      
      // True if source package should be deleted. This may be omitted, and it will default to false.
      private bool? _isSourceDelete;
      /// <summary>
      /// Null means "not sent". It maps to IsSourceDeleteSpecified = false, so the element is left
      /// out of the XML.
      /// </summary>
      public bool? IsSourceDelete 
      {
         get { return _isSourceDelete; }
         set { _isSourceDelete = value; }
      }

      // Constructor for internal use only
      internal CloneMediaParams(EvteTo.VimAutomation.Cloud.Schema.CloneMediaParamsType schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.CloneMediaParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.CloneMediaParamsType)schemaObjectData;
         _source = Views.Reference.ConvertFromSchemaObject<Reference>(schemaObject.Source, client);
         // When the flag is absent, the field is left untouched, not reset to null. Repopulating
         // an existing object keeps the old value.
         if (schemaObject.IsSourceDeleteSpecified)
         {
            _isSourceDelete = schemaObject.IsSourceDelete;
         }
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         // Every inherited field (name, AnyAttr, VCloudExtension, Description) is copied here by
         // hand instead of through base.GetSchemaObject. A field added to Params must also be
         // added to each subclass's copy.
         EvteTo.VimAutomation.Cloud.Schema.CloneMediaParamsType result = new EvteTo.VimAutomation.Cloud.Schema.CloneMediaParamsType();
         result.name = Name;
         result.AnyAttr = AnyAttr;
         // A null array stays null in the result. An empty array gives an empty array. A null
         // element would throw NullReferenceException in the loop.
         if (this.VCloudExtension != null)
         {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; ++i) 
            {
               result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         result.Description = Description;
         if (Source != null)
         {
            result.Source = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)Source.GetSchemaObject();
         }
         // The Specified flag must be set alongside the value. Without it the serializer drops the
         // element and the service sees the attribute as omitted, even if the value is true.
         if (IsSourceDelete != null)
         {
            result.IsSourceDelete = (System.Boolean)IsSourceDelete;
            result.IsSourceDeleteSpecified = true;
         }
         else
         {
            result.IsSourceDeleteSpecified = false;
         }
         return result;
      }

   }   
   /// <Summary>
   ///  <para>
   ///   Data object for VAppCreationParamsType values
   ///  </para>
   /// </Summary>
   public class VAppCreationParams : Params
   {   
      // Empty constructor
      public VAppCreationParams() {}

      // A boolean value which is True if the vApp needs to be deployed.If the attribute is omitted, false is assumed.
      private bool? _deploy;
      /// <summary>
      /// Null leaves the attribute out, and the service then assumes false.
      /// </summary>
      public bool? Deploy 
      {
         get { return _deploy; }
         set { _deploy = value; }
      }
      
      // A boolean value which is True if the vApp should be powered on.If the attribute is omitted, true is assumed.
      private bool? _powerOn;
      /// <summary>
      /// Null leaves the attribute out, and the service then assumes true. Setting false is the
      /// only way to stop power-on.
      /// </summary>
      public bool? PowerOn 
      {
         get { return _powerOn; }
         set { _powerOn = value; }
      }
      
      // A reference to the vApp Organization container. When not specified, the container to hold the newly instantiated vApp is the vOrg of the user performing the request.
      private Reference _vAppParent;
      public Reference VAppParent 
      {
         get { return _vAppParent; }
         set { _vAppParent = value; }
      }
      
      // Instantiation parameters for the virtual machines contained in the vApp and also for the vApp network. These parameters will be persisted and used during deployment or power on.
      private InstantiationParams _instantiationParams;
      public InstantiationParams InstantiationParams 
      {
         get { return _instantiationParams; }
         set { _instantiationParams = value; }
      }

      // Constructor for internal use only
      internal VAppCreationParams(EvteTo.VimAutomation.Cloud.Schema.VAppCreationParamsType schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.VAppCreationParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.VAppCreationParamsType)schemaObjectData;
         // An absent value keeps the previous _deploy rather than clearing it. The same rule
         // applies to powerOn below.
         if (schemaObject.deploySpecified)
         {
            _deploy = schemaObject.deploy;
         }
         if (schemaObject.powerOnSpecified)
         {
            _powerOn = schemaObject.powerOn;
         }
         _vAppParent = Views.Reference.ConvertFromSchemaObject<Reference>(schemaObject.VAppParent, client);
         _instantiationParams = Views.InstantiationParams.ConvertFromSchemaObject<InstantiationParams>(schemaObject.InstantiationParams, client);
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         // Subclasses repeat this whole mapping for their own schema types. A change here has to
         // be mirrored in InstantiateVAppParams, CloneVAppParams and ComposeVAppParams.
         EvteTo.VimAutomation.Cloud.Schema.VAppCreationParamsType result = new EvteTo.VimAutomation.Cloud.Schema.VAppCreationParamsType();
         if (PowerOn != null)
         {
            result.powerOn = (System.Boolean)PowerOn;
            result.powerOnSpecified = true;
         }
         else
         {
            result.powerOnSpecified = false;
         }
         result.name = Name;
         if (Deploy != null)
         {
            result.deploy = (System.Boolean)Deploy;
            result.deploySpecified = true;
         }
         else
         {
            result.deploySpecified = false;
         }
         result.AnyAttr = AnyAttr;
         if (this.VCloudExtension != null)
         {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; ++i) 
            {
               result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         result.Description = Description;
         if (VAppParent != null)
         {
            result.VAppParent = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)VAppParent.GetSchemaObject();
         }
         if (this.InstantiationParams != null)
         {
            result.InstantiationParams = (EvteTo.VimAutomation.Cloud.Schema.InstantiationParamsType)this.InstantiationParams.GetSchemaObject();
         }
         return result;
      }

   }   
   /// <Summary>
   ///  <para>
   ///   Data object for InstantiateVAppParamsType values
   ///  </para>
   /// </Summary>
   public class InstantiateVAppParams : VAppCreationParams
   {   
      // Empty constructor
      public InstantiateVAppParams() {}

      // Deprecated. 
      private bool? _linkedClone;
      public bool? LinkedClone 
      {
         get { return _linkedClone; }
         set { _linkedClone = value; }
      }
      
      // Reference to a source to instantiate from.
      // For instantiation from a vAppTemplate, this is a direct reference.
      // For sourced instantiation from a vApp, this is a reference to a vApp template entity that references a vApp for instantiation.
      private Reference _source;
      public Reference Source 
      {
         get { return _source; }
         set { _source = value; }
      }
      
      // This attribute, if true, requests that the source for the instantiation be deleted after a successful instantiation.If the attribute is missing then this behavior can be taken as false. This flag may be quietly ignored where it holds no meaning. This flag only takes effect if the other parts of the request are actually successful. Requests that were not successful due to an error will not cause the removal of the source object. Objects being instantiated from the vAppTemplate level of specificity are unaffected by this flag as there is no additional source to remove in that scenario.
      private bool? _isSourceDelete;
      public bool? IsSourceDelete 
      {
         get { return _isSourceDelete; }
         set { _isSourceDelete = value; }
      }

      // Constructor for internal use only
      internal InstantiateVAppParams(EvteTo.VimAutomation.Cloud.Schema.InstantiateVAppParamsType schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         // This is reached after the VAppCreationParams constructor. That constructor already
         // called the virtual PopulateFromSchemaObject, which dispatches to this override, so
         // population and AfterUpdateFromServer run more than once per construction.
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         // The base populate fills deploy, powerOn, VAppParent and InstantiationParams and calls
         // AfterUpdateFromServer. That hook therefore fires once per class level.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.InstantiateVAppParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.InstantiateVAppParamsType)schemaObjectData;
         // An absent linkedClone keeps any earlier value.
         if (schemaObject.linkedCloneSpecified)
         {
            _linkedClone = schemaObject.linkedClone;
         }
         _source = Views.Reference.ConvertFromSchemaObject<Reference>(schemaObject.Source, client);
         if (schemaObject.IsSourceDeleteSpecified)
         {
            _isSourceDelete = schemaObject.IsSourceDelete;
         }
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         // This builds the derived schema type directly, so all VAppCreationParams fields are
         // copied again here. Calling the base would produce the wrong schema type.
         EvteTo.VimAutomation.Cloud.Schema.InstantiateVAppParamsType result = new EvteTo.VimAutomation.Cloud.Schema.InstantiateVAppParamsType();
         if (PowerOn != null)
         {
            result.powerOn = (System.Boolean)PowerOn;
            result.powerOnSpecified = true;
         }
         else
         {
            result.powerOnSpecified = false;
         }
         if (LinkedClone != null)
         {
            result.linkedClone = (System.Boolean)LinkedClone;
            result.linkedCloneSpecified = true;
         }
         else
         {
            result.linkedCloneSpecified = false;
         }
         result.name = Name;
         if (Deploy != null)
         {
            result.deploy = (System.Boolean)Deploy;
            result.deploySpecified = true;
         }
         else
         {
            result.deploySpecified = false;
         }
         result.AnyAttr = AnyAttr;
         if (this.VCloudExtension != null)
         {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; ++i) 
            {
               result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         result.Description = Description;
         if (VAppParent != null)
         {
            result.VAppParent = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)VAppParent.GetSchemaObject();
         }
         if (this.InstantiationParams != null)
         {
            result.InstantiationParams = (EvteTo.VimAutomation.Cloud.Schema.InstantiationParamsType)this.InstantiationParams.GetSchemaObject();
         }
         if (Source != null)
         {
            result.Source = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)Source.GetSchemaObject();
         }
         if (IsSourceDelete != null)
         {
            result.IsSourceDelete = (System.Boolean)IsSourceDelete;
            result.IsSourceDeleteSpecified = true;
         }
         else
         {
            result.IsSourceDeleteSpecified = false;
         }
         return result;
      }

   }   
   /// <Summary>
   ///  <para>
   ///   Data object for CloneVAppParamsType values
   ///  </para>
   /// </Summary>
   public class CloneVAppParams : InstantiateVAppParams
   {   
      // Empty constructor
      public CloneVAppParams() {}

      // Constructor for internal use only
      internal CloneVAppParams(EvteTo.VimAutomation.Cloud.Schema.CloneVAppParamsType schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         // The constructors of InstantiateVAppParams and VAppCreationParams have each already run
         // this override, so this is the third population pass.
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // This adds no fields. The cast only enforces that the data is a CloneVAppParamsType and
         // throws InvalidCastException otherwise.
         EvteTo.VimAutomation.Cloud.Schema.CloneVAppParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.CloneVAppParamsType)schemaObjectData;
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         // This output is identical to InstantiateVAppParams except for the schema type created.
         // Both must be kept in step.
         EvteTo.VimAutomation.Cloud.Schema.CloneVAppParamsType result = new EvteTo.VimAutomation.Cloud.Schema.CloneVAppParamsType();
         if (PowerOn != null)
         {
            result.powerOn = (System.Boolean)PowerOn;
            result.powerOnSpecified = true;
         }
         else
         {
            result.powerOnSpecified = false;
         }
         if (LinkedClone != null)
         {
            result.linkedClone = (System.Boolean)LinkedClone;
            result.linkedCloneSpecified = true;
         }
         else
         {
            result.linkedCloneSpecified = false;
         }
         result.name = Name;
         if (Deploy != null)
         {
            result.deploy = (System.Boolean)Deploy;
            result.deploySpecified = true;
         }
         else
         {
            result.deploySpecified = false;
         }
         result.AnyAttr = AnyAttr;
         if (this.VCloudExtension != null)
         {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; ++i) 
            {
               result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         result.Description = Description;
         if (VAppParent != null)
         {
            result.VAppParent = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)VAppParent.GetSchemaObject();
         }
         if (this.InstantiationParams != null)
         {
            result.InstantiationParams = (EvteTo.VimAutomation.Cloud.Schema.InstantiationParamsType)this.InstantiationParams.GetSchemaObject();
         }
         if (Source != null)
         {
            result.Source = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)Source.GetSchemaObject();
         }
         if (IsSourceDelete != null)
         {
            result.IsSourceDelete = (System.Boolean)IsSourceDelete;
            result.IsSourceDeleteSpecified = true;
         }
         else
         {
            result.IsSourceDeleteSpecified = false;
         }
         return result;
      }

   }   
   /// <Summary>
   ///  <para>
   ///   Data object for CloneVAppTemplateParamsType values
   ///  </para>
   /// </Summary>
   public class CloneVAppTemplateParams : Params
   {   
      // Empty constructor
      public CloneVAppTemplateParams() {}

      // Reference to the object being cloned.
      private Reference _source;
      public Reference Source 
      {
         get { return _source; }
         set { _source = value; }
      }
      
      // True if source package should be deleted. This may be omitted, and it will default to false.
      private bool? _isSourceDelete;
      public bool? IsSourceDelete 
      {
         get { return _isSourceDelete; }
         set { _isSourceDelete = value; }
      }

      // Constructor for internal use only
      internal CloneVAppTemplateParams(EvteTo.VimAutomation.Cloud.Schema.CloneVAppTemplateParamsType schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.CloneVAppTemplateParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.CloneVAppTemplateParamsType)schemaObjectData;
         _source = Views.Reference.ConvertFromSchemaObject<Reference>(schemaObject.Source, client);
         if (schemaObject.IsSourceDeleteSpecified)
         {
            _isSourceDelete = schemaObject.IsSourceDelete;
         }
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         // Params fields are copied by hand, as in CloneMediaParams.
         EvteTo.VimAutomation.Cloud.Schema.CloneVAppTemplateParamsType result = new EvteTo.VimAutomation.Cloud.Schema.CloneVAppTemplateParamsType();
         result.name = Name;
         result.AnyAttr = AnyAttr;
         if (this.VCloudExtension != null)
         {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; ++i) 
            {
               result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         result.Description = Description;
         if (Source != null)
         {
            result.Source = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)Source.GetSchemaObject();
         }
         if (IsSourceDelete != null)
         {
            result.IsSourceDelete = (System.Boolean)IsSourceDelete;
            result.IsSourceDeleteSpecified = true;
         }
         else
         {
            result.IsSourceDeleteSpecified = false;
         }
         return result;
      }

   }   
   /// <Summary>
   ///  <para>
   ///   Data object for ComposeVAppParamsType values
   ///  </para>
   /// </Summary>
   public class ComposeVAppParams : VAppCreationParams
   {   
      // Empty constructor
      public ComposeVAppParams() {}

      // Deprecated. 
      private bool? _linkedClone;
      public bool? LinkedClone 
      {
         get { return _linkedClone; }
         set { _linkedClone = value; }
      }
      
      /// <summary>
      /// Items are converted one by one in both directions. A null entry in this array throws
      /// NullReferenceException in GetSchemaObject.
      /// </summary>
      private SourcedCompositionItemParam[] _sourcedItem;
      public SourcedCompositionItemParam[] SourcedItem 
      {
         get { return _sourcedItem; }
         set { _sourcedItem = value; }
      }
      
      // Confirmation that all EULAs in the vApp are accepted. Required unless accepting all EULAs is accomplished by accepting a UI Extension that implements the AcceptAllEulasParams MIME type.
      private bool? _allEULAsAccepted;
      /// <summary>
      /// Null leaves the attribute out of the request.
      /// </summary>
      public bool? AllEULAsAccepted 
      {
         get { return _allEULAsAccepted; }
         set { _allEULAsAccepted = value; }
      }

      // Constructor for internal use only
      internal ComposeVAppParams(EvteTo.VimAutomation.Cloud.Schema.ComposeVAppParamsType schemaObject, CloudClient client) 
         : base (schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }

      // Populates fields from the schema data
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.ComposeVAppParamsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.ComposeVAppParamsType)schemaObjectData;
         if (schemaObject.linkedCloneSpecified)
         {
            _linkedClone = schemaObject.linkedClone;
         }
         // A missing SourcedItem array keeps the previous _sourcedItem. It is not cleared to null.
         if (schemaObject.SourcedItem != null)
         {
            _sourcedItem = new SourcedCompositionItemParam[schemaObject.SourcedItem.Length];
            // Each element is converted separately, so the result array has the same length and
            // order as the schema array.
            for (int i=0; i<schemaObject.SourcedItem.Length; ++i)
            {
               _sourcedItem[i] = Views.SourcedCompositionItemParam.ConvertFromSchemaObject<SourcedCompositionItemParam>(schemaObject.SourcedItem[i], client);
            }
         }
         if (schemaObject.AllEULAsAcceptedSpecified)
         {
            _allEULAsAccepted = schemaObject.AllEULAsAccepted;
         }
         AfterUpdateFromServer();
      }

      // Returns a schema object of the right type for this type
      internal override Object GetSchemaObject()
      {
         // Besides the shared VAppCreationParams mapping, this writes linkedClone, SourcedItem and
         // AllEULAsAccepted. A new base field must be added here as well.
         EvteTo.VimAutomation.Cloud.Schema.ComposeVAppParamsType result = new EvteTo.VimAutomation.Cloud.Schema.ComposeVAppParamsType();
         if (PowerOn != null)
         {
            result.powerOn = (System.Boolean)PowerOn;
            result.powerOnSpecified = true;
         }
         else
         {
            result.powerOnSpecified = false;
         }
         if (LinkedClone != null)
         {
            result.linkedClone = (System.Boolean)LinkedClone;
            result.linkedCloneSpecified = true;
         }
         else
         {
            result.linkedCloneSpecified = false;
         }
         result.name = Name;
         if (Deploy != null)
         {
            result.deploy = (System.Boolean)Deploy;
            result.deploySpecified = true;
         }
         else
         {
            result.deploySpecified = false;
         }
         result.AnyAttr = AnyAttr;
         if (this.VCloudExtension != null)
         {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; ++i) 
            {
               result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         result.Description = Description;
         if (VAppParent != null)
         {
            result.VAppParent = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)VAppParent.GetSchemaObject();
         }
         if (this.InstantiationParams != null)
         {
            result.InstantiationParams = (EvteTo.VimAutomation.Cloud.Schema.InstantiationParamsType)this.InstantiationParams.GetSchemaObject();
         }
         // A null array is omitted. An empty array is sent as an empty array.
         if (SourcedItem != null)
         {
            result.SourcedItem = new EvteTo.VimAutomation.Cloud.Schema.SourcedCompositionItemParamType[SourcedItem.Length];
            for (int i=0; i < SourcedItem.Length; ++i) 
            {
               result.SourcedItem[i] = (EvteTo.VimAutomation.Cloud.Schema.SourcedCompositionItemParamType)SourcedItem[i].GetSchemaObject();
            }
         }
         // The value and its Specified flag are set together, so false is sent explicitly while
         // null is omitted.
         if (AllEULAsAccepted != null)
         {
            result.AllEULAsAccepted = (System.Boolean)AllEULAsAccepted;
            result.AllEULAsAcceptedSpecified = true;
         }
         else
         {
            result.AllEULAsAcceptedSpecified = false;
         }
         return result;
      }

   }   
}

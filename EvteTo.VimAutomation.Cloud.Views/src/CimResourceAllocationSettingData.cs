/*
 * Converts one CIM resource allocation setting data item between its generated schema type and
 * this editable view, in both directions. The internal constructor runs PopulateFromSchemaObject,
 * which lets the base class populate first, turns each schema field into its Cim wrapper through
 * ConvertFromSchemaObject, copies the Connection and HostResource arrays element by element and
 * finally calls AfterUpdateFromServer. GetSchemaObject goes the other way: it creates a new schema
 * object and lets FillSchemaObject write each non-null property back through the wrapper's
 * GetSchemaObject. Between the two, callers change the item only through plain properties that do
 * no checking.
 */
using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
   /// <summary>
   /// View of a CIM resource allocation setting data item (an item of virtual hardware: CPU,
   /// memory, disk, network card ...). Each value keeps its own XML attributes.
   /// </summary>
   public class CimResourceAllocationSettingData : SchemaConvertable
   {
      /// <summary>
      /// Leaves every field null; GetSchemaObject on such a view returns a schema object in which
      /// only Any and AnyAttr are written, both as null.
      /// </summary>
      public CimResourceAllocationSettingData()
      {
      }

      /// <summary>
      /// The base constructor receives the schema object before PopulateFromSchemaObject runs.
      /// </summary>
      internal CimResourceAllocationSettingData(EvteTo.VimAutomation.Cloud.Schema.CIM_ResourceAllocationSettingData_Type schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// The argument must be a CIM_ResourceAllocationSettingData_Type; any other type fails at the
      /// cast below with InvalidCastException after the base class has already populated.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         // The base class populates first, so its state exists before this class adds the item
         // fields.
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.CIM_ResourceAllocationSettingData_Type schemaObject = (EvteTo.VimAutomation.Cloud.Schema.CIM_ResourceAllocationSettingData_Type)schemaObjectData;
         // Each scalar field is converted with ConvertFromSchemaObject into the wrapper type that
         // FillSchemaObject later casts back from, so the two lists must change together.
         _address = ConvertFromSchemaObject<CimString>(schemaObject.Address, client);
         _addressOnParent = ConvertFromSchemaObject<CimString>(schemaObject.AddressOnParent, client);
         _allocationUnits = ConvertFromSchemaObject<CimString>(schemaObject.AllocationUnits, client);
         _automaticAllocation = ConvertFromSchemaObject<CimBoolean>(schemaObject.AutomaticAllocation, client);
         _automaticDeallocation = ConvertFromSchemaObject<CimBoolean>(schemaObject.AutomaticDeallocation, client);
         _caption = ConvertFromSchemaObject<CimCaption>(schemaObject.Caption, client);
         _changeableType = ConvertFromSchemaObject<CimChangeable>(schemaObject.ChangeableType, client);
         _configurationName = ConvertFromSchemaObject<CimString>(schemaObject.ConfigurationName, client);
         // A null schema array leaves the field as it was, while an empty one gives an empty view
         // array; for example, three schema connections give a three-element CimString array in
         // the same order.
         if (schemaObject.Connection != null)
         {
            _connection = new CimString[schemaObject.Connection.Length];
            for (int i = 0; i < schemaObject.Connection.Length; i++)
               _connection[i] = ConvertFromSchemaObject<CimString>(schemaObject.Connection[i], client);
         }
         _consumerVisibility = ConvertFromSchemaObject<CimConsumerVisibility>(schemaObject.ConsumerVisibility, client);
         _description = ConvertFromSchemaObject<CimString>(schemaObject.Description, client);
         _elementName = ConvertFromSchemaObject<CimString>(schemaObject.ElementName, client);
         _generation = ConvertFromSchemaObject<CimUnsignedLong>(schemaObject.Generation, client);
         // HostResource follows the same rule as Connection: it is converted per element, index
         // for index, and left untouched when the schema array is null.
         if (schemaObject.HostResource != null)
         {
            _hostResource = new CimString[schemaObject.HostResource.Length];
            for (int i = 0; i < schemaObject.HostResource.Length; i++)
               _hostResource[i] = ConvertFromSchemaObject<CimString>(schemaObject.HostResource[i], client);
         }
         _instanceID = ConvertFromSchemaObject<CimString>(schemaObject.InstanceID, client);
         _limit = ConvertFromSchemaObject<CimUnsignedLong>(schemaObject.Limit, client);
         _mappingBehavior = ConvertFromSchemaObject<CimMappingBehavior>(schemaObject.MappingBehavior, client);
         _otherResourceType = ConvertFromSchemaObject<CimString>(schemaObject.OtherResourceType, client);
         _parent = ConvertFromSchemaObject<CimString>(schemaObject.Parent, client);
         _poolID = ConvertFromSchemaObject<CimString>(schemaObject.PoolID, client);
         _reservation = ConvertFromSchemaObject<CimUnsignedLong>(schemaObject.Reservation, client);
         _resourceSubType = ConvertFromSchemaObject<CimString>(schemaObject.ResourceSubType, client);
         // ResourceType becomes a CimRASDResource here and is cast back to the schema
         // ResourceType1 in FillSchemaObject.
         _resourceType = ConvertFromSchemaObject<CimRASDResource>(schemaObject.ResourceType, client);
         _virtualQuantity = ConvertFromSchemaObject<CimUnsignedLong>(schemaObject.VirtualQuantity, client);
         _virtualQuantityUnits = ConvertFromSchemaObject<CimString>(schemaObject.VirtualQuantityUnits, client);
         _weight = ConvertFromSchemaObject<CimUnsignedInt>(schemaObject.Weight, client);
         // Any and AnyAttr are not converted: the view holds the same array and collection
         // instances as the schema object, so changes made through either are seen by both.
         _any = schemaObject.Any;
         _anyAttr = schemaObject.AnyAttr;
         // Runs last, so it sees every field of this class already set.
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Copies the values of this view into the given schema object; unset values stay unset.
      /// </summary>
      internal void FillSchemaObject(EvteTo.VimAutomation.Cloud.Schema.CIM_ResourceAllocationSettingData_Type schemaObject)
      {
         // Each property is tested for null and skipped if so, leaving the target's own value in
         // place; otherwise its wrapper's GetSchemaObject result is cast to the schema field type.
         if (this.Address != null)
            schemaObject.Address = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.Address.GetSchemaObject();
         if (this.AddressOnParent != null)
            schemaObject.AddressOnParent = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.AddressOnParent.GetSchemaObject();
         if (this.AllocationUnits != null)
            schemaObject.AllocationUnits = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.AllocationUnits.GetSchemaObject();
         if (this.AutomaticAllocation != null)
            schemaObject.AutomaticAllocation = (EvteTo.VimAutomation.Cloud.Schema.cimBoolean)this.AutomaticAllocation.GetSchemaObject();
         if (this.AutomaticDeallocation != null)
            schemaObject.AutomaticDeallocation = (EvteTo.VimAutomation.Cloud.Schema.cimBoolean)this.AutomaticDeallocation.GetSchemaObject();
         // Caption, ChangeableType, ConsumerVisibility, MappingBehavior and ResourceType use their
         // own schema types; each cast needs the wrapper's GetSchemaObject to return that exact
         // type or it throws InvalidCastException.
         if (this.Caption != null)
            schemaObject.Caption = (EvteTo.VimAutomation.Cloud.Schema.Caption)this.Caption.GetSchemaObject();
         if (this.ChangeableType != null)
            schemaObject.ChangeableType = (EvteTo.VimAutomation.Cloud.Schema.ChangeableType)this.ChangeableType.GetSchemaObject();
         if (this.ConfigurationName != null)
            schemaObject.ConfigurationName = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.ConfigurationName.GetSchemaObject();
         if (this.Connection != null)
         {
            // A new schema array replaces any existing one; every element of Connection must be
            // non-null, since GetSchemaObject is called on each of them.
            schemaObject.Connection = new EvteTo.VimAutomation.Cloud.Schema.cimString[this.Connection.Length];
            for (int i = 0; i < this.Connection.Length; i++)
               schemaObject.Connection[i] = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.Connection[i].GetSchemaObject();
         }
         if (this.ConsumerVisibility != null)
            schemaObject.ConsumerVisibility = (EvteTo.VimAutomation.Cloud.Schema.ConsumerVisibility)this.ConsumerVisibility.GetSchemaObject();
         if (this.Description != null)
            schemaObject.Description = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.Description.GetSchemaObject();
         if (this.ElementName != null)
            schemaObject.ElementName = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.ElementName.GetSchemaObject();
         if (this.Generation != null)
            schemaObject.Generation = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong)this.Generation.GetSchemaObject();
         if (this.HostResource != null)
         {
            // Same rule as Connection: a fresh array of equal length, and no null elements
            // allowed.
            schemaObject.HostResource = new EvteTo.VimAutomation.Cloud.Schema.cimString[this.HostResource.Length];
            for (int i = 0; i < this.HostResource.Length; i++)
               schemaObject.HostResource[i] = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.HostResource[i].GetSchemaObject();
         }
         if (this.InstanceID != null)
            schemaObject.InstanceID = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.InstanceID.GetSchemaObject();
         if (this.Limit != null)
            schemaObject.Limit = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong)this.Limit.GetSchemaObject();
         if (this.MappingBehavior != null)
            schemaObject.MappingBehavior = (EvteTo.VimAutomation.Cloud.Schema.MappingBehavior)this.MappingBehavior.GetSchemaObject();
         if (this.OtherResourceType != null)
            schemaObject.OtherResourceType = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.OtherResourceType.GetSchemaObject();
         if (this.Parent != null)
            schemaObject.Parent = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.Parent.GetSchemaObject();
         if (this.PoolID != null)
            schemaObject.PoolID = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.PoolID.GetSchemaObject();
         if (this.Reservation != null)
            schemaObject.Reservation = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong)this.Reservation.GetSchemaObject();
         if (this.ResourceSubType != null)
            schemaObject.ResourceSubType = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.ResourceSubType.GetSchemaObject();
         if (this.ResourceType != null)
            schemaObject.ResourceType = (EvteTo.VimAutomation.Cloud.Schema.ResourceType1)this.ResourceType.GetSchemaObject();
         if (this.VirtualQuantity != null)
            schemaObject.VirtualQuantity = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedLong)this.VirtualQuantity.GetSchemaObject();
         if (this.VirtualQuantityUnits != null)
            schemaObject.VirtualQuantityUnits = (EvteTo.VimAutomation.Cloud.Schema.cimString)this.VirtualQuantityUnits.GetSchemaObject();
         if (this.Weight != null)
            schemaObject.Weight = (EvteTo.VimAutomation.Cloud.Schema.cimUnsignedInt)this.Weight.GetSchemaObject();
         // Unlike the typed fields, Any and AnyAttr are always written, null included, so a null
         // here clears them on the target, and otherwise the target shares the view's instances.
         schemaObject.Any = this.Any;
         schemaObject.AnyAttr = this.AnyAttr;
      }

      /// <summary>
      /// Builds a fresh schema object on every call, so properties that are null stay at the schema
      /// type's defaults rather than carrying over earlier values.
      /// </summary>
      internal override object GetSchemaObject()
      {
         var schemaObject = new EvteTo.VimAutomation.Cloud.Schema.CIM_ResourceAllocationSettingData_Type();
         FillSchemaObject(schemaObject);
         return schemaObject;
      }

      /// <summary>
      /// Every property below wraps a private field with no validation; null means not set, which
      /// FillSchemaObject skips, and PopulateFromSchemaObject overwrites the scalar fields on each
      /// run.
      /// </summary>
      private CimString _address;
      public CimString Address
      {
         get { return _address; }
         set { _address = value; }
      }

      private CimString _addressOnParent;
      public CimString AddressOnParent
      {
         get { return _addressOnParent; }
         set { _addressOnParent = value; }
      }

      private CimString _allocationUnits;
      public CimString AllocationUnits
      {
         get { return _allocationUnits; }
         set { _allocationUnits = value; }
      }

      private CimBoolean _automaticAllocation;
      public CimBoolean AutomaticAllocation
      {
         get { return _automaticAllocation; }
         set { _automaticAllocation = value; }
      }

      private CimBoolean _automaticDeallocation;
      public CimBoolean AutomaticDeallocation
      {
         get { return _automaticDeallocation; }
         set { _automaticDeallocation = value; }
      }

      private CimCaption _caption;
      public CimCaption Caption
      {
         get { return _caption; }
         set { _caption = value; }
      }

      private CimChangeable _changeableType;
      public CimChangeable ChangeableType
      {
         get { return _changeableType; }
         set { _changeableType = value; }
      }

      private CimString _configurationName;
      public CimString ConfigurationName
      {
         get { return _configurationName; }
         set { _configurationName = value; }
      }

      private CimString[] _connection;
      /// <summary>
      /// The setter stores the array reference itself, so later changes to that array by the caller
      /// show up in this view and in the next GetSchemaObject.
      /// </summary>
      public CimString[] Connection
      {
         get { return _connection; }
         set { _connection = value; }
      }

      private CimConsumerVisibility _consumerVisibility;
      public CimConsumerVisibility ConsumerVisibility
      {
         get { return _consumerVisibility; }
         set { _consumerVisibility = value; }
      }

      private CimString _description;
      public CimString Description
      {
         get { return _description; }
         set { _description = value; }
      }

      private CimString _elementName;
      public CimString ElementName
      {
         get { return _elementName; }
         set { _elementName = value; }
      }

      private CimUnsignedLong _generation;
      public CimUnsignedLong Generation
      {
         get { return _generation; }
         set { _generation = value; }
      }

      private CimString[] _hostResource;
      /// <summary>
      /// Handled as Connection is: the caller's array is stored as it is, and none of its elements
      /// may be null when the view is written back.
      /// </summary>
      public CimString[] HostResource
      {
         get { return _hostResource; }
         set { _hostResource = value; }
      }

      private CimString _instanceID;
      public CimString InstanceID
      {
         get { return _instanceID; }
         set { _instanceID = value; }
      }

      private CimUnsignedLong _limit;
      public CimUnsignedLong Limit
      {
         get { return _limit; }
         set { _limit = value; }
      }

      private CimMappingBehavior _mappingBehavior;
      public CimMappingBehavior MappingBehavior
      {
         get { return _mappingBehavior; }
         set { _mappingBehavior = value; }
      }

      private CimString _otherResourceType;
      public CimString OtherResourceType
      {
         get { return _otherResourceType; }
         set { _otherResourceType = value; }
      }

      private CimString _parent;
      public CimString Parent
      {
         get { return _parent; }
         set { _parent = value; }
      }

      private CimString _poolID;
      public CimString PoolID
      {
         get { return _poolID; }
         set { _poolID = value; }
      }

      private CimUnsignedLong _reservation;
      public CimUnsignedLong Reservation
      {
         get { return _reservation; }
         set { _reservation = value; }
      }

      private CimString _resourceSubType;
      public CimString ResourceSubType
      {
         get { return _resourceSubType; }
         set { _resourceSubType = value; }
      }

      private CimRASDResource _resourceType;
      /// <summary>
      /// Its wrapper must produce a schema ResourceType1 object, because FillSchemaObject casts to
      /// that type.
      /// </summary>
      public CimRASDResource ResourceType
      {
         get { return _resourceType; }
         set { _resourceType = value; }
      }

      private CimUnsignedLong _virtualQuantity;
      public CimUnsignedLong VirtualQuantity
      {
         get { return _virtualQuantity; }
         set { _virtualQuantity = value; }
      }

      private CimString _virtualQuantityUnits;
      public CimString VirtualQuantityUnits
      {
         get { return _virtualQuantityUnits; }
         set { _virtualQuantityUnits = value; }
      }

      private CimUnsignedInt _weight;
      /// <summary>
      /// Weight is the only value held as CimUnsignedInt; Generation, Limit, Reservation and
      /// VirtualQuantity use CimUnsignedLong.
      /// </summary>
      public CimUnsignedInt Weight
      {
         get { return _weight; }
         set { _weight = value; }
      }

      private XmlElement[] _any;
      /// <summary>
      /// Extra XML elements of the item, passed through unconverted; FillSchemaObject writes this
      /// reference back even when it is null.
      /// </summary>
      public XmlElement[] Any
      {
         get { return _any; }
         set { _any = value; }
      }

      private XmlAttributeCollection _anyAttr;
      /// <summary>
      /// Extra XML attributes, handled like Any: shared by reference and always written back.
      /// </summary>
      public XmlAttributeCollection AnyAttr
      {
         get { return _anyAttr; }
         set { _anyAttr = value; }
      }
   }
}

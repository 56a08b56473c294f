/*
 * Five view classes, each derived from QueryResultRecord, mirror one schema record type field for
 * field and convert data both ways. The internal constructor passes a schema object to the base
 * constructor and then to PopulateFromSchemaObject. That method lets the base class handle its
 * part, casts the object to its own schema type, copies each field, and finally calls
 * AfterUpdateFromServer. GetSchemaObject goes the other way: it builds a new schema object from
 * the public properties and from the inherited Id, Href, Type, AnyAttr and Link members. Optional
 * booleans and dates are nullable on the view side and become a value plus a matching Specified
 * flag on the schema side.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
  /// <summary>
  /// View of a QueryResultVAppNetworkRecordType row. It keeps only the addressing fields (name,
  /// scope, gateway, netmask, DNS, owning vApp) and two nullable flags, and reads everything else
  /// through QueryResultRecord.
  /// </summary>
  public class QueryResultVAppNetworkRecord : QueryResultRecord
  {

    private string _name;

    private string _ipScopeId;

    /// <summary>
    /// Null means the schema object reported isIpScopeInheritedSpecified as false, or that this
    /// flag has never been populated.
    /// </summary>
    private System.Nullable<bool> _isIpScopeInherited;

    private string _gateway;

    private string _netmask;

    private string _dns1;

    private string _dns2;

    private string _dnsSuffix;

    private string _vApp;

    private string _vAppName;

    private System.Nullable<bool> _isBusy;
    
    /// <summary>
    /// Wraps a schema object received for this record type. The base constructor runs first with
    /// the same object and client, then PopulateFromSchemaObject copies this class's own fields.
    /// </summary>
    internal QueryResultVAppNetworkRecord(QueryResultVAppNetworkRecordType schemaObject, CloudClient client) : 
        
          base(schemaObject, client)
      {
        PopulateFromSchemaObject(schemaObject, client);
      }
      

      /// <summary>
      /// Called from the constructor and available to callers again later. If schemaObjectData is
      /// not a QueryResultVAppNetworkRecordType, the cast throws InvalidCastException, but only
      /// after the base class has already been populated.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
          // The base call comes first, so inherited members are filled before this class's fields
          // and before the AfterUpdateFromServer hook runs.
          base.PopulateFromSchemaObject(schemaObjectData, client);
        
          QueryResultVAppNetworkRecordType resolvedSchemaObjectData = (QueryResultVAppNetworkRecordType) schemaObjectData;
                      
                 
          _name = resolvedSchemaObjectData.name;
          
                 
          _ipScopeId = resolvedSchemaObjectData.ipScopeId;
          
                 
          // The nullable field is assigned only when the Specified flag is set. If the flag is
          // false, the field keeps whatever it held before, which is null on a fresh instance;
          // repopulating an instance does not clear an older value.
          if (resolvedSchemaObjectData.isIpScopeInheritedSpecified)
          {
            _isIpScopeInherited = resolvedSchemaObjectData.isIpScopeInherited;
          }
          
                 
          _gateway = resolvedSchemaObjectData.gateway;
          
                 
          _netmask = resolvedSchemaObjectData.netmask;
          
                 
          _dns1 = resolvedSchemaObjectData.dns1;
          
                 
          _dns2 = resolvedSchemaObjectData.dns2;
          
                 
          _dnsSuffix = resolvedSchemaObjectData.dnsSuffix;
          
                 
          _vApp = resolvedSchemaObjectData.vApp;
          
                 
          _vAppName = resolvedSchemaObjectData.vAppName;
          
                 
          if (resolvedSchemaObjectData.isBusySpecified)
          {
            _isBusy = resolvedSchemaObjectData.isBusy;
          }
          
          // Runs once, after every field is copied, so any hook reacting to the update sees the
          // complete new state.
          AfterUpdateFromServer();
      }

      /// <summary>
      /// Public parameterless constructor. Every field stays null and no client is attached, so the
      /// caller must set the properties before calling GetSchemaObject.
      /// </summary>
      public QueryResultVAppNetworkRecord()
      {
      }
      
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }
    
    public string IpScopeId
    {
      get
      {
        return _ipScopeId;
      }
      set
      {
        _ipScopeId = value;
      }
    }
    
    public System.Nullable<bool> IsIpScopeInherited
    {
      get
      {
        return _isIpScopeInherited;
      }
      set
      {
        _isIpScopeInherited = value;
      }
    }
    
    public string Gateway
    {
      get
      {
        return _gateway;
      }
      set
      {
        _gateway = value;
      }
    }
    
    public string Netmask
    {
      get
      {
        return _netmask;
      }
      set
      {
        _netmask = value;
      }
    }
    
    public string Dns1
    {
      get
      {
        return _dns1;
      }
      set
      {
        _dns1 = value;
      }
    }
    
    public string Dns2
    {
      get
      {
        return _dns2;
      }
      set
      {
        _dns2 = value;
      }
    }
    
    public string DnsSuffix
    {
      get
      {
        return _dnsSuffix;
      }
      set
      {
        _dnsSuffix = value;
      }
    }
    
    public string VApp
    {
      get
      {
        return _vApp;
      }
      set
      {
        _vApp = value;
      }
    }
    
    public string VAppName
    {
      get
      {
        return _vAppName;
      }
      set
      {
        _vAppName = value;
      }
    }
    
    public System.Nullable<bool> IsBusy
    {
      get
      {
        return _isBusy;
      }
      set
      {
        _isBusy = value;
      }
    }
    
      /// <summary>
      /// Builds a new schema object on each call, and later changes to this view do not touch
      /// objects already returned. The assignments are independent of one another, so their order
      /// has no effect on the result.
      /// </summary>
      internal override object GetSchemaObject()
      {
            
        QueryResultVAppNetworkRecordType schemaObject = new QueryResultVAppNetworkRecordType();
            

          schemaObject.gateway = this.Gateway;

          schemaObject.vApp = this.VApp;

          // A nullable flag becomes a value plus a Specified flag. For example, IsBusy = true sets
          // isBusy true and isBusySpecified true, while IsBusy = null sets only isBusySpecified
          // false and leaves isBusy at its default of false.
          if (this.IsBusy != null)
          {
            schemaObject.isBusy = this.IsBusy.Value;
            schemaObject.isBusySpecified = true;
          }
          else 
          {
            schemaObject.isBusySpecified = false;
          }

          schemaObject.type = this.Type;

          schemaObject.dnsSuffix = this.DnsSuffix;

          if (this.IsIpScopeInherited != null)
          {
            schemaObject.isIpScopeInherited = this.IsIpScopeInherited.Value;
            schemaObject.isIpScopeInheritedSpecified = true;
          }
          else
          {
            schemaObject.isIpScopeInheritedSpecified = false;        
          }

          // Explicit cast of the inherited AnyAttr to an XmlAttribute array. It throws if that
          // member holds an object of another type.
          schemaObject.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

          schemaObject.netmask = this.Netmask;

          schemaObject.id = this.Id;

          schemaObject.dns1 = this.Dns1;

          schemaObject.dns2 = this.Dns2;

          schemaObject.name = this.Name;

          schemaObject.vAppName = this.VAppName;

          schemaObject.href = this.Href;

          schemaObject.ipScopeId = this.IpScopeId;

      // When Link is null, schemaObject.Link is never assigned and keeps the schema type's
      // default. An empty array yields an empty LinkType array.
      if (this.Link != null)
      {  
        schemaObject.Link = new LinkType[this.Link.Length];
        for (int index = 0; index < this.Link.Length; index++)
        {
          // Each link converts itself through its own GetSchemaObject, and the result is cast to
          // LinkType. A null element in Link would throw NullReferenceException here.
          schemaObject.Link[index] = (LinkType)this.Link[index].GetSchemaObject();
        }
      }
      
      return schemaObject;
      
      }
  }

  /// <summary>
  /// View of a QueryResultVAppOrgNetworkRelationRecordType row. Every field of its own is a string,
  /// so it needs no Specified-flag handling in either direction.
  /// </summary>
  public class QueryResultVAppOrgNetworkRelationRecord : QueryResultRecord
  {

    private string _name;

    private string _org;

    private string _orgNetwork;

    private string _orgNetworkName;

    private string _configurationType;

    private string _status;

    private string _ownerName;
    
    /// <summary>
    /// Same two-step build as the other records here: the base class takes the schema object first,
    /// then this class's fields are copied from it.
    /// </summary>
    internal QueryResultVAppOrgNetworkRelationRecord(QueryResultVAppOrgNetworkRelationRecordType schemaObject, CloudClient client) : 
        
          base(schemaObject, client)
      {
        PopulateFromSchemaObject(schemaObject, client);
      }
      

      /// <summary>
      /// With no optional value types, every field is overwritten on each call. A null string in
      /// the schema object becomes null here and replaces any earlier value.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
          base.PopulateFromSchemaObject(schemaObjectData, client);
        
          // A schema object of any other record type makes this cast throw, after the base
          // population has already run.
          QueryResultVAppOrgNetworkRelationRecordType resolvedSchemaObjectData = (QueryResultVAppOrgNetworkRelationRecordType) schemaObjectData;
                      
                 
          _name = resolvedSchemaObjectData.name;
          
                 
          _org = resolvedSchemaObjectData.org;
          
                 
          _orgNetwork = resolvedSchemaObjectData.orgNetwork;
          
                 
          _orgNetworkName = resolvedSchemaObjectData.orgNetworkName;
          
                 
          _configurationType = resolvedSchemaObjectData.configurationType;
          
                 
          _status = resolvedSchemaObjectData.status;
          
                 
          _ownerName = resolvedSchemaObjectData.ownerName;
          
          // Called last, after all seven string fields have been assigned.
          AfterUpdateFromServer();
      }

      /// <summary>
      /// Leaves all fields null, so an object built from it produces a schema object with null
      /// strings unless the properties are set first.
      /// </summary>
      public QueryResultVAppOrgNetworkRelationRecord()
      {
      }
      
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }
    
    public string Org
    {
      get
      {
        return _org;
      }
      set
      {
        _org = value;
      }
    }
    
    public string OrgNetwork
    {
      get
      {
        return _orgNetwork;
      }
      set
      {
        _orgNetwork = value;
      }
    }
    
    public string OrgNetworkName
    {
      get
      {
        return _orgNetworkName;
      }
      set
      {
        _orgNetworkName = value;
      }
    }
    
    public string ConfigurationType
    {
      get
      {
        return _configurationType;
      }
      set
      {
        _configurationType = value;
      }
    }
    
    public string Status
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
    
    public string OwnerName
    {
      get
      {
        return _ownerName;
      }
      set
      {
        _ownerName = value;
      }
    }
    
      /// <summary>
      /// Copies the seven string properties and the inherited Id, Type and Href straight across.
      /// String references are shared between the view and the new schema object.
      /// </summary>
      internal override object GetSchemaObject()
      {
            
        QueryResultVAppOrgNetworkRelationRecordType schemaObject = new QueryResultVAppOrgNetworkRelationRecordType();
            

          schemaObject.id = this.Id;

          schemaObject.ownerName = this.OwnerName;

          schemaObject.configurationType = this.ConfigurationType;

          schemaObject.orgNetworkName = this.OrgNetworkName;

          schemaObject.status = this.Status;

          schemaObject.name = this.Name;

          schemaObject.orgNetwork = this.OrgNetwork;

          schemaObject.org = this.Org;

          schemaObject.type = this.Type;

          schemaObject.href = this.Href;

          // The cast fails at runtime if AnyAttr holds anything other than an XmlAttribute array.
          schemaObject.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

      // The link loop is the only step here that builds new nested objects, each one by calling
      // GetSchemaObject on one element of Link.
      if (this.Link != null)
      {  
        schemaObject.Link = new LinkType[this.Link.Length];
        for (int index = 0; index < this.Link.Length; index++)
        {
          schemaObject.Link[index] = (LinkType)this.Link[index].GetSchemaObject();
        }
      }
      
      return schemaObject;
      
      }
  }

  /// <summary>
  /// View of a QueryResultVAppRecordType row. It holds string identifiers, five nullable booleans
  /// and a nullable creation date, each tied to a Specified flag in the schema type.
  /// </summary>
  public class QueryResultVAppRecord : QueryResultRecord
  {

    private string _name;

    private string _vdc;

    private string _vdcName;

    private System.Nullable<bool> _isPublic;

    private System.Nullable<bool> _isEnabled;

    private System.Nullable<bool> _isBusy;

    /// <summary>
    /// Nullable so that a date the schema object did not mark as specified stays distinct from
    /// DateTime's default value.
    /// </summary>
    private System.Nullable<System.DateTime> _creationDate;

    private string _status;

    private string _ownerName;

    private System.Nullable<bool> _isDeployed;

    private System.Nullable<bool> _isInMaintenanceMode;
    
    /// <summary>
    /// The base class gets the schema object first, then PopulateFromSchemaObject copies this
    /// record's fields and calls the update hook.
    /// </summary>
    internal QueryResultVAppRecord(QueryResultVAppRecordType schemaObject, CloudClient client) : 
        
          base(schemaObject, client)
      {
        PopulateFromSchemaObject(schemaObject, client);
      }
      

      /// <summary>
      /// Strings are copied unconditionally. Each of the six optional values is copied only when
      /// its Specified flag is true, so a false flag leaves that field unchanged.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
          base.PopulateFromSchemaObject(schemaObjectData, client);
        
          QueryResultVAppRecordType resolvedSchemaObjectData = (QueryResultVAppRecordType) schemaObjectData;
                      
                 
          _name = resolvedSchemaObjectData.name;
          
                 
          _vdc = resolvedSchemaObjectData.vdc;
          
                 
          _vdcName = resolvedSchemaObjectData.vdcName;
          
                 
          if (resolvedSchemaObjectData.isPublicSpecified)
          {
            _isPublic = resolvedSchemaObjectData.isPublic;
          }
          
                 
          if (resolvedSchemaObjectData.isEnabledSpecified)
          {
            _isEnabled = resolvedSchemaObjectData.isEnabled;
          }
          
                 
          if (resolvedSchemaObjectData.isBusySpecified)
          {
            _isBusy = resolvedSchemaObjectData.isBusy;
          }
          
                 
          // The DateTime from the schema object is wrapped into the nullable field as it is, with
          // no change of time zone or format.
          if (resolvedSchemaObjectData.creationDateSpecified)
          {
            _creationDate = resolvedSchemaObjectData.creationDate;
          }
          
                 
          _status = resolvedSchemaObjectData.status;
          
                 
          _ownerName = resolvedSchemaObjectData.ownerName;
          
                 
          if (resolvedSchemaObjectData.isDeployedSpecified)
          {
            _isDeployed = resolvedSchemaObjectData.isDeployed;
          }
          
                 
          if (resolvedSchemaObjectData.isInMaintenanceModeSpecified)
          {
            _isInMaintenanceMode = resolvedSchemaObjectData.isInMaintenanceMode;
          }
          
          // Runs after all eleven fields of this class are set.
          AfterUpdateFromServer();
      }

      /// <summary>
      /// All nullable members start null here, so GetSchemaObject reports every optional flag and
      /// the date as not specified until the properties are set.
      /// </summary>
      public QueryResultVAppRecord()
      {
      }
      
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }
    
    public string Vdc
    {
      get
      {
        return _vdc;
      }
      set
      {
        _vdc = value;
      }
    }
    
    public string VdcName
    {
      get
      {
        return _vdcName;
      }
      set
      {
        _vdcName = value;
      }
    }
    
    public System.Nullable<bool> IsPublic
    {
      get
      {
        return _isPublic;
      }
      set
      {
        _isPublic = value;
      }
    }
    
    public System.Nullable<bool> IsEnabled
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
    
    public System.Nullable<bool> IsBusy
    {
      get
      {
        return _isBusy;
      }
      set
      {
        _isBusy = value;
      }
    }
    
    public System.Nullable<System.DateTime> CreationDate
    {
      get
      {
        return _creationDate;
      }
      set
      {
        _creationDate = value;
      }
    }
    
    public string Status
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
    
    public string OwnerName
    {
      get
      {
        return _ownerName;
      }
      set
      {
        _ownerName = value;
      }
    }
    
    public System.Nullable<bool> IsDeployed
    {
      get
      {
        return _isDeployed;
      }
      set
      {
        _isDeployed = value;
      }
    }
    
    public System.Nullable<bool> IsInMaintenanceMode
    {
      get
      {
        return _isInMaintenanceMode;
      }
      set
      {
        _isInMaintenanceMode = value;
      }
    }
    
      /// <summary>
      /// Reverses PopulateFromSchemaObject. Each nullable property sets both the value and its
      /// Specified flag when it has a value, and only sets the flag to false when it is null.
      /// </summary>
      internal override object GetSchemaObject()
      {
            
        QueryResultVAppRecordType schemaObject = new QueryResultVAppRecordType();
            

          schemaObject.ownerName = this.OwnerName;

          if (this.IsInMaintenanceMode != null)
          {
            schemaObject.isInMaintenanceMode = this.IsInMaintenanceMode.Value;
            schemaObject.isInMaintenanceModeSpecified = true;
          }
          else
          {
            schemaObject.isInMaintenanceModeSpecified = false;
          }

          schemaObject.status = this.Status;

          schemaObject.vdcName = this.VdcName;

          if (this.IsBusy != null)
          {
            schemaObject.isBusy = this.IsBusy.Value;
            schemaObject.isBusySpecified = true;
          }
          else 
          {
            schemaObject.isBusySpecified = false;
          }

          if (this.IsPublic != null)
          {
            schemaObject.isPublic = this.IsPublic.Value;
            schemaObject.isPublicSpecified = true;
          }
          else 
          {
            schemaObject.isPublicSpecified = false;
          }

          schemaObject.type = this.Type;

          if (this.IsDeployed != null)
          {
            schemaObject.isDeployed = this.IsDeployed.Value;
            schemaObject.isDeployedSpecified = true;
          }
          else
          {
            schemaObject.isDeployedSpecified = false;
          }

          schemaObject.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

          if (this.IsEnabled != null)
          {
            schemaObject.isEnabled = this.IsEnabled.Value;
            schemaObject.isEnabledSpecified = true;
          }
          else
          {
            schemaObject.isEnabledSpecified = false;
          }

          schemaObject.id = this.Id;

          schemaObject.vdc = this.Vdc;

          // Example: a CreationDate holding a value copies that DateTime and sets
          // creationDateSpecified true, while null sets only creationDateSpecified false and
          // leaves creationDate at the schema type's default.
          if (this.CreationDate != null)
          {
            schemaObject.creationDate = this.CreationDate.Value;
            schemaObject.creationDateSpecified = true;
          }
          else
          {
            schemaObject.creationDateSpecified = false;
          }

          schemaObject.name = this.Name;

          schemaObject.href = this.Href;

      // Link conversion matches the other records in this file: skipped when Link is null, one
      // converted LinkType per element otherwise.
      if (this.Link != null)
      {  
        schemaObject.Link = new LinkType[this.Link.Length];
        for (int index = 0; index < this.Link.Length; index++)
        {
          schemaObject.Link[index] = (LinkType)this.Link[index].GetSchemaObject();
        }
      }
      
      return schemaObject;
      
      }
  }

  /// <summary>
  /// View of a QueryResultVAppTemplateRecordType row. It has the most optional members of the
  /// records here: five nullable booleans and a nullable creation date.
  /// </summary>
  public class QueryResultVAppTemplateRecord : QueryResultRecord
  {

    private string _ownerName;

    private string _catalogName;

    private System.Nullable<bool> _isPublished;

    private string _name;

    private string _vdc;

    private string _vdcName;

    private string _org;

    private System.Nullable<System.DateTime> _creationDate;

    private System.Nullable<bool> _isBusy;

    private System.Nullable<bool> _isGoldMaster;

    private System.Nullable<bool> _isEnabled;

    private string _status;

    private System.Nullable<bool> _isDeployed;
    
    /// <summary>
    /// The base constructor runs before PopulateFromSchemaObject, the same order the other record
    /// types use.
    /// </summary>
    internal QueryResultVAppTemplateRecord(QueryResultVAppTemplateRecordType schemaObject, CloudClient client) : 
        
          base(schemaObject, client)
      {
        PopulateFromSchemaObject(schemaObject, client);
      }
      

      /// <summary>
      /// Six Specified checks guard the value-type fields, and the seven strings are copied
      /// directly. As in the other records, a repeated call leaves an earlier nullable value in
      /// place when its flag is false.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
          base.PopulateFromSchemaObject(schemaObjectData, client);
        
          QueryResultVAppTemplateRecordType resolvedSchemaObjectData = (QueryResultVAppTemplateRecordType) schemaObjectData;
                      
                 
          _ownerName = resolvedSchemaObjectData.ownerName;
          
                 
          _catalogName = resolvedSchemaObjectData.catalogName;
          
                 
          // For example, if isPublishedSpecified is false and isPublished is false, IsPublished
          // stays null instead of becoming false.
          if (resolvedSchemaObjectData.isPublishedSpecified)
          {
            _isPublished = resolvedSchemaObjectData.isPublished;
          }
          
                 
          _name = resolvedSchemaObjectData.name;
          
                 
          _vdc = resolvedSchemaObjectData.vdc;
          
                 
          _vdcName = resolvedSchemaObjectData.vdcName;
          
                 
          _org = resolvedSchemaObjectData.org;
          
                 
          if (resolvedSchemaObjectData.creationDateSpecified)
          {
            _creationDate = resolvedSchemaObjectData.creationDate;
          }
          
                 
          if (resolvedSchemaObjectData.isBusySpecified)
          {
            _isBusy = resolvedSchemaObjectData.isBusy;
          }
          
                 
          if (resolvedSchemaObjectData.isGoldMasterSpecified)
          {
            _isGoldMaster = resolvedSchemaObjectData.isGoldMaster;
          }
          
                 
          if (resolvedSchemaObjectData.isEnabledSpecified)
          {
            _isEnabled = resolvedSchemaObjectData.isEnabled;
          }
          
                 
          _status = resolvedSchemaObjectData.status;
          
                 
          if (resolvedSchemaObjectData.isDeployedSpecified)
          {
            _isDeployed = resolvedSchemaObjectData.isDeployed;
          }
          
          // Runs once, after every field in this record is filled.
          AfterUpdateFromServer();
      }

      public QueryResultVAppTemplateRecord()
      {
      }
      
    public string OwnerName
    {
      get
      {
        return _ownerName;
      }
      set
      {
        _ownerName = value;
      }
    }
    
    public string CatalogName
    {
      get
      {
        return _catalogName;
      }
      set
      {
        _catalogName = value;
      }
    }
    
    public System.Nullable<bool> IsPublished
    {
      get
      {
        return _isPublished;
      }
      set
      {
        _isPublished = value;
      }
    }
    
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }
    
    public string Vdc
    {
      get
      {
        return _vdc;
      }
      set
      {
        _vdc = value;
      }
    }
    
    public string VdcName
    {
      get
      {
        return _vdcName;
      }
      set
      {
        _vdcName = value;
      }
    }
    
    public string Org
    {
      get
      {
        return _org;
      }
      set
      {
        _org = value;
      }
    }
    
    public System.Nullable<System.DateTime> CreationDate
    {
      get
      {
        return _creationDate;
      }
      set
      {
        _creationDate = value;
      }
    }
    
    public System.Nullable<bool> IsBusy
    {
      get
      {
        return _isBusy;
      }
      set
      {
        _isBusy = value;
      }
    }
    
    public System.Nullable<bool> IsGoldMaster
    {
      get
      {
        return _isGoldMaster;
      }
      set
      {
        _isGoldMaster = value;
      }
    }
    
    public System.Nullable<bool> IsEnabled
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
    
    public string Status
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
    
    public System.Nullable<bool> IsDeployed
    {
      get
      {
        return _isDeployed;
      }
      set
      {
        _isDeployed = value;
      }
    }
    
      /// <summary>
      /// Builds a fresh QueryResultVAppTemplateRecordType. Each nullable member sets its paired
      /// Specified flag, so a view with all optional members null produces six Specified flags set
      /// to false.
      /// </summary>
      internal override object GetSchemaObject()
      {
            
        QueryResultVAppTemplateRecordType schemaObject = new QueryResultVAppTemplateRecordType();
            

          schemaObject.ownerName = this.OwnerName;

          schemaObject.status = this.Status;

          if (this.IsPublished != null)
          {
            schemaObject.isPublished = this.IsPublished.Value;
            schemaObject.isPublishedSpecified = true;
          }
          else 
          {
            schemaObject.isPublishedSpecified = false;
          }

          schemaObject.vdcName = this.VdcName;

          if (this.IsBusy != null)
          {
            schemaObject.isBusy = this.IsBusy.Value;
            schemaObject.isBusySpecified = true;
          }
          else 
          {
            schemaObject.isBusySpecified = false;
          }

          schemaObject.type = this.Type;

          schemaObject.org = this.Org;

          if (this.IsDeployed != null)
          {
            schemaObject.isDeployed = this.IsDeployed.Value;
            schemaObject.isDeployedSpecified = true;
          }
          else
          {
            schemaObject.isDeployedSpecified = false;
          }

          if (this.IsEnabled != null)
          {
            schemaObject.isEnabled = this.IsEnabled.Value;
            schemaObject.isEnabledSpecified = true;
          }
          else
          {
            schemaObject.isEnabledSpecified = false;
          }

          schemaObject.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

          schemaObject.id = this.Id;

          schemaObject.vdc = this.Vdc;

          if (this.CreationDate != null)
          {
            schemaObject.creationDate = this.CreationDate.Value;
            schemaObject.creationDateSpecified = true;
          }
          else
          {
            schemaObject.creationDateSpecified = false;
          }

          schemaObject.catalogName = this.CatalogName;

          schemaObject.name = this.Name;

          schemaObject.href = this.Href;

          // The same value-plus-flag mapping as the other nullable members. A null IsGoldMaster
          // sets only isGoldMasterSpecified false.
          if (this.IsGoldMaster != null)
          {
            schemaObject.isGoldMaster = this.IsGoldMaster.Value;
            schemaObject.isGoldMasterSpecified = true;
          }
          else
          {
            schemaObject.isGoldMasterSpecified = false;
          }

      // The inherited Link array is converted element by element; when Link is null, the schema
      // object's Link is left unassigned.
      if (this.Link != null)
      {  
        schemaObject.Link = new LinkType[this.Link.Length];
        for (int index = 0; index < this.Link.Length; index++)
        {
          schemaObject.Link[index] = (LinkType)this.Link[index].GetSchemaObject();
        }
      }
      
      return schemaObject;
      
      }
  }

  /// <summary>
  /// View of a QueryResultVirtualCenterRecordType row. It has seven string fields and two nullable
  /// booleans, IsEnabled and IsBusy.
  /// </summary>
  public class QueryResultVirtualCenterRecord : QueryResultRecord
  {

    private string _name;

    private string _url;

    private string _userName;

    private System.Nullable<bool> _isEnabled;

    private string _vcVersion;

    private string _status;

    private string _vsmIP;

    private System.Nullable<bool> _isBusy;

    private string _uuid;
    
    /// <summary>
    /// As with the other records, base population runs first, then this class's copy step.
    /// </summary>
    internal QueryResultVirtualCenterRecord(QueryResultVirtualCenterRecordType schemaObject, CloudClient client) : 
        
          base(schemaObject, client)
      {
        PopulateFromSchemaObject(schemaObject, client);
      }
      

      /// <summary>
      /// Only IsEnabled and IsBusy depend on Specified flags. Url, UserName, VcVersion, VsmIP,
      /// Uuid, Name and Status are copied as given, null included.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
          base.PopulateFromSchemaObject(schemaObjectData, client);
        
          QueryResultVirtualCenterRecordType resolvedSchemaObjectData = (QueryResultVirtualCenterRecordType) schemaObjectData;
                      
                 
          _name = resolvedSchemaObjectData.name;
          
                 
          _url = resolvedSchemaObjectData.url;
          
                 
          _userName = resolvedSchemaObjectData.userName;
          
                 
          // When isEnabledSpecified is false, _isEnabled is not assigned and keeps its earlier
          // value, null on a new instance.
          if (resolvedSchemaObjectData.isEnabledSpecified)
          {
            _isEnabled = resolvedSchemaObjectData.isEnabled;
          }
          
                 
          _vcVersion = resolvedSchemaObjectData.vcVersion;
          
                 
          _status = resolvedSchemaObjectData.status;
          
                 
          _vsmIP = resolvedSchemaObjectData.vsmIP;
          
                 
          if (resolvedSchemaObjectData.isBusySpecified)
          {
            _isBusy = resolvedSchemaObjectData.isBusy;
          }
          
                 
          _uuid = resolvedSchemaObjectData.uuid;
          
          // Called only after all nine fields of this class are set.
          AfterUpdateFromServer();
      }

      public QueryResultVirtualCenterRecord()
      {
      }
      
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }
    
    public string Url
    {
      get
      {
        return _url;
      }
      set
      {
        _url = value;
      }
    }
    
    public string UserName
    {
      get
      {
        return _userName;
      }
      set
      {
        _userName = value;
      }
    }
    
    public System.Nullable<bool> IsEnabled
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
    
    public string VcVersion
    {
      get
      {
        return _vcVersion;
      }
      set
      {
        _vcVersion = value;
      }
    }
    
    public string Status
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
    
    public string VsmIP
    {
      get
      {
        return _vsmIP;
      }
      set
      {
        _vsmIP = value;
      }
    }
    
    public System.Nullable<bool> IsBusy
    {
      get
      {
        return _isBusy;
      }
      set
      {
        _isBusy = value;
      }
    }
    
    public string Uuid
    {
      get
      {
        return _uuid;
      }
      set
      {
        _uuid = value;
      }
    }
    
      /// <summary>
      /// Copies the seven strings and the inherited Id, Type and Href directly. The two nullable
      /// flags each become a value plus a Specified flag.
      /// </summary>
      internal override object GetSchemaObject()
      {
            
        QueryResultVirtualCenterRecordType schemaObject = new QueryResultVirtualCenterRecordType();
            

          schemaObject.status = this.Status;

          schemaObject.vsmIP = this.VsmIP;

          if (this.IsBusy != null)
          {
            schemaObject.isBusy = this.IsBusy.Value;
            schemaObject.isBusySpecified = true;
          }
          else 
          {
            schemaObject.isBusySpecified = false;
          }

          schemaObject.type = this.Type;

          schemaObject.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

          schemaObject.url = this.Url;

          if (this.IsEnabled != null)
          {
            schemaObject.isEnabled = this.IsEnabled.Value;
            schemaObject.isEnabledSpecified = true;
          }
          else
          {
            schemaObject.isEnabledSpecified = false;
          }

          schemaObject.id = this.Id;

          schemaObject.vcVersion = this.VcVersion;

          schemaObject.name = this.Name;

          schemaObject.userName = this.UserName;

          schemaObject.uuid = this.Uuid;

          schemaObject.href = this.Href;

      // A null element in Link would throw here, and a null Link skips the loop altogether.
      if (this.Link != null)
      {  
        schemaObject.Link = new LinkType[this.Link.Length];
        for (int index = 0; index < this.Link.Length; index++)
        {
          schemaObject.Link[index] = (LinkType)this.Link[index].GetSchemaObject();
        }
      }
      
      // The caller gets the new schema object typed as object and must cast it to
      // QueryResultVirtualCenterRecordType.
      return schemaObject;
      
      }
  }
}

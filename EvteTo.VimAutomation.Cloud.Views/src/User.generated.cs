using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using EvteTo.VimAutomation.Cloud.Views.Util;
using CmUtil = EvteTo.VimAutomation.Cloud.Views.Util.CommonUtils;
using EvteTo.VimAutomation.Cloud.Views;

namespace EvteTo.VimAutomation.Cloud.Views {
  /// <summary>
  /// Represents a vCloud Director user. Users are created inside a given organization. A provider can 
  /// administer users for the organizations they manage. An organization administrator can administer 
  /// users for the organization they administer.
  /// </summary>
  public class User : Entity {
    #region Fields

    /// <summary>Full name of the user.</summary>
    private string _fullName;

    /// <summary>User's email address.</summary>
    private string _emailAddress;

    /// <summary>User's telephone number.</summary>
    private string _telephone;

    /// <summary>True if user is enabled for login.</summary>
    private Nullable<bool> _isEnabled;

    /// <summary>True if account is locked for user.</summary>
    private Nullable<bool> _isLocked;

    /// <summary>User's IM/chat user account.</summary>
    private string _iM;

    /// <summary>User name on the external identity provider service. Is required if the organization 
    /// federates with a SAML identity provider.</summary>
    private string _nameInSource;

    /// <summary>True if the user should receive email alerts.</summary>
    private Nullable<bool> _isAlertEnabled;

    /// <summary>Prefix for the email alert message subject.</summary>
    private string _alertEmailPrefix;

    /// <summary>Alert message recipient address. Should enable the initial recipient a uniqueor individual 
    /// distribution list of interested recipients.</summary>
    private string _alertEmail;

    /// <summary>True if the user is external to the system.</summary>
    private Nullable<bool> _isExternal;

    /// <summary>True if this user has been cached locally in the system.</summary>
    private Nullable<bool> _isDefaultCached;

    /// <summary>True if this user is a group admin user.</summary>
    private Nullable<bool> _isGroupRole;

    /// <summary>Contains the total of vApps and vApps templates that can be created.</summary>
    private Nullable<int> _storedVmQuota;

    /// <summary>Contains the limit of vms or vApps that can be simultaneously running.</summary>
    private Nullable<int> _deployedVmQuota;

    /// <summary>Link to a given role. In user queries it refers to the role of that user.</summary>
    private Reference _role;

    /// <summary>Password.</summary>
    private string _password;

    /// <summary>List of group references.</summary>
    private GroupsList _groupReferences;

    #endregion

    #region Constructors

    /// <summary>
    /// Internal constructor used for initialization from XML Schema type.
    /// </summary>
    internal User(EvteTo.VimAutomation.Cloud.Schema.UserType schemaObject, 
                  CloudClient client) 
                  : base(schemaObject, client){
      // Copies every field from the schema object once the base constructor has run.
      PopulateFromSchemaObject(schemaObject, client);
    }

    /// <summary>
    /// Read property values from XML Schema type instance.
    /// </summary>
    internal override void PopulateFromSchemaObject(object schemaObjectData,
                                                    CloudClient client) {
      // Base Entity fields such as links and tasks are read before the user fields.
      base.PopulateFromSchemaObject(schemaObjectData, client);
      EvteTo.VimAutomation.Cloud.Schema.UserType schemaObject = 
        (EvteTo.VimAutomation.Cloud.Schema.UserType)schemaObjectData;
        
      _fullName = schemaObject.FullName;
      _emailAddress = schemaObject.EmailAddress;
      _telephone = schemaObject.Telephone;
      // Each optional bool or int is copied only when its Specified flag is set; otherwise the
      // nullable keeps its previous value, which on a refresh may be stale rather than null.
      if (schemaObject.IsEnabledSpecified) { 
        _isEnabled = schemaObject.IsEnabled;
      }
      if (schemaObject.IsLockedSpecified) { 
        _isLocked = schemaObject.IsLocked;
      }
      _iM = schemaObject.IM;
      _nameInSource = schemaObject.NameInSource;
      if (schemaObject.IsAlertEnabledSpecified) { 
        _isAlertEnabled = schemaObject.IsAlertEnabled;
      }
      _alertEmailPrefix = schemaObject.AlertEmailPrefix;
      _alertEmail = schemaObject.AlertEmail;
      if (schemaObject.IsExternalSpecified) { 
        _isExternal = schemaObject.IsExternal;
      }
      if (schemaObject.IsDefaultCachedSpecified) { 
        _isDefaultCached = schemaObject.IsDefaultCached;
      }
      if (schemaObject.IsGroupRoleSpecified) { 
        _isGroupRole = schemaObject.IsGroupRole;
      }
      if (schemaObject.StoredVmQuotaSpecified) { 
        _storedVmQuota = schemaObject.StoredVmQuota;
      }
      if (schemaObject.DeployedVmQuotaSpecified) { 
        _deployedVmQuota = schemaObject.DeployedVmQuota;
      }
      // Role and group references are reference types and are converted directly; a null schema
      // value is passed straight to the converter.
      _role = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Role, client);
      // The password is copied as sent by the server and is written back unchanged by
      // GetSchemaObject.
      _password = schemaObject.Password;
      _groupReferences = SchemaConvertable.ConvertFromSchemaObject<GroupsList>(schemaObject.GroupReferences, 
                                                                               client);
      // Runs last so any hook sees the complete user.
      AfterUpdateFromServer();
    }

    /// <summary>Constructor taking href and client to server.</summary>
    public User(string href, CloudClient client) : base(href, client) {
    }

    /// <summary>Default constructor, should be used when creating objects.</summary>
    public User() {
    }

    #endregion

    #region Public Properties

    /// <summary>Full name of the user.</summary>
    public string FullName { get { return _fullName; } set { _fullName = value; } }

    /// <summary>User's email address.</summary>
    public string EmailAddress { get { return _emailAddress; } set { _emailAddress = value; } }

    /// <summary>User's telephone number.</summary>
    public string Telephone { get { return _telephone; } set { _telephone = value; } }

    /// <summary>True if user is enabled for login.</summary>
    public Nullable<bool> IsEnabled { get { return _isEnabled; } set { _isEnabled = value; } }

    /// <summary>True if account is locked for user.</summary>
    public Nullable<bool> IsLocked { get { return _isLocked; } set { _isLocked = value; } }

    /// <summary>User's IM/chat user account.</summary>
    public string IM { get { return _iM; } set { _iM = value; } }

    /// <summary>User name on the external identity provider service. Is required if the organization 
    /// federates with a SAML identity provider.</summary>
    public string NameInSource { get { return _nameInSource; } set { _nameInSource = value; } }

    /// <summary>True if the user should receive email alerts.</summary>
    public Nullable<bool> IsAlertEnabled { get { return _isAlertEnabled; } set { _isAlertEnabled = value; } }

    /// <summary>Prefix for the email alert message subject.</summary>
    public string AlertEmailPrefix { get { return _alertEmailPrefix; } set { _alertEmailPrefix = value; } }

    /// <summary>Alert message recipient address. Should enable the initial recipient a uniqueor individual 
    /// distribution list of interested recipients.</summary>
    public string AlertEmail { get { return _alertEmail; } set { _alertEmail = value; } }

    /// <summary>True if the user is external to the system.</summary>
    public Nullable<bool> IsExternal { get { return _isExternal; } set { _isExternal = value; } }

    /// <summary>True if this user has been cached locally in the system.</summary>
    public Nullable<bool> IsDefaultCached { get { return _isDefaultCached; } set { _isDefaultCached = value; } }

    /// <summary>True if this user is a group admin user.</summary>
    public Nullable<bool> IsGroupRole { get { return _isGroupRole; } set { _isGroupRole = value; } }

    /// <summary>Contains the total of vApps and vApps templates that can be created.</summary>
    public Nullable<int> StoredVmQuota { get { return _storedVmQuota; } set { _storedVmQuota = value; } }

    /// <summary>Contains the limit of vms or vApps that can be simultaneously running.</summary>
    public Nullable<int> DeployedVmQuota { get { return _deployedVmQuota; } set { _deployedVmQuota = value; } }

    /// <summary>Link to a given role. In user queries it refers to the role of that user.</summary>
    public Reference Role { get { return _role; } set { _role = value; } }

    /// <summary>Password.</summary>
    public string Password { get { return _password; } set { _password = value; } }

    /// <summary>List of group references.</summary>
    public GroupsList GroupReferences { get { return _groupReferences; } set { _groupReferences = value; } }

    #endregion

    #region Public Methods
    /// <summary>
    /// Produces the full user document, including id, href and links, used as the PUT body in
    /// UpdateServerData.
    /// </summary>
    internal override object GetSchemaObject() {
      EvteTo.VimAutomation.Cloud.Schema.UserType schemaObject =
        new EvteTo.VimAutomation.Cloud.Schema.UserType();
      schemaObject.id = Id;
      schemaObject.name = Name;
      schemaObject.type = Type;
      schemaObject.href = Href;
      schemaObject.AnyAttr = AnyAttr;
      {
        if (VCloudExtension != null) {
          schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[VCloudExtension.Length];
          for (int i = 0; i < VCloudExtension.Length; i++) {
            schemaObject.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
          }
        }
      }
      {
        if (Link != null) {
          schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[Link.Length];
          for (int i = 0; i < Link.Length; i++) {
            schemaObject.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[i].GetSchemaObject();
          }
        }
      }
      {
        schemaObject.Description = Description;
      }
      {
        if (Tasks != null) {
          // Tasks is a single object, not an array, so it is converted directly when present.
          schemaObject.Tasks = (EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)Tasks.GetSchemaObject();
        }
      }
      {
        schemaObject.FullName = FullName;
      }
      {
        schemaObject.EmailAddress = EmailAddress;
      }
      {
        schemaObject.Telephone = Telephone;
      }
      {
        // Each nullable maps to a value plus a Specified flag; null clears the flag so the element
        // is left out of the XML. For example, IsLocked = null omits the element while IsLocked =
        // false sends false.
        if (IsEnabled.HasValue) {
          schemaObject.IsEnabled = (bool)IsEnabled;
          schemaObject.IsEnabledSpecified = true;
        }else{
          schemaObject.IsEnabledSpecified = false;
        }
      }
      {
        if (IsLocked.HasValue) {
          schemaObject.IsLocked = (bool)IsLocked;
          schemaObject.IsLockedSpecified = true;
        }else{
          schemaObject.IsLockedSpecified = false;
        }
      }
      {
        schemaObject.IM = IM;
      }
      {
        schemaObject.NameInSource = NameInSource;
      }
      {
        if (IsAlertEnabled.HasValue) {
          schemaObject.IsAlertEnabled = (bool)IsAlertEnabled;
          schemaObject.IsAlertEnabledSpecified = true;
        }else{
          schemaObject.IsAlertEnabledSpecified = false;
        }
      }
      {
        schemaObject.AlertEmailPrefix = AlertEmailPrefix;
      }
      {
        schemaObject.AlertEmail = AlertEmail;
      }
      {
        if (IsExternal.HasValue) {
          schemaObject.IsExternal = (bool)IsExternal;
          schemaObject.IsExternalSpecified = true;
        }else{
          schemaObject.IsExternalSpecified = false;
        }
      }
      {
        if (IsDefaultCached.HasValue) {
          schemaObject.IsDefaultCached = (bool)IsDefaultCached;
          schemaObject.IsDefaultCachedSpecified = true;
        }else{
          schemaObject.IsDefaultCachedSpecified = false;
        }
      }
      {
        if (IsGroupRole.HasValue) {
          schemaObject.IsGroupRole = (bool)IsGroupRole;
          schemaObject.IsGroupRoleSpecified = true;
        }else{
          schemaObject.IsGroupRoleSpecified = false;
        }
      }
      {
        // Quotas follow the same rule; 0 is sent as 0, and only null leaves the element out.
        if (StoredVmQuota.HasValue) {
          schemaObject.StoredVmQuota = (int)StoredVmQuota;
          schemaObject.StoredVmQuotaSpecified = true;
        }else{
          schemaObject.StoredVmQuotaSpecified = false;
        }
      }
      {
        if (DeployedVmQuota.HasValue) {
          schemaObject.DeployedVmQuota = (int)DeployedVmQuota;
          schemaObject.DeployedVmQuotaSpecified = true;
        }else{
          schemaObject.DeployedVmQuotaSpecified = false;
        }
      }
      {
        // A null Role or GroupReferences leaves the schema field at its default, so the element is
        // omitted.
        if (Role != null) {
          schemaObject.Role = (EvteTo.VimAutomation.Cloud.Schema.ReferenceType)Role.GetSchemaObject();
        }
      }
      {
        schemaObject.Password = Password;
      }
      {
        if (GroupReferences != null) {
          schemaObject.GroupReferences = (EvteTo.VimAutomation.Cloud.Schema.GroupsListType)GroupReferences.GetSchemaObject();
        }
      }
      return schemaObject;
    }

    #region Server operations
    /// <summary>
    /// Call server to get updated view for object.
    /// </summary>
    public override void UpdateViewData() {
      // Reads the user at GetHref() and overwrites this instance in place instead of returning a
      // new one.
      EvteTo.VimAutomation.Cloud.Schema.UserType serverObject;
      try { 
        serverObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.UserType>(GetHref());
      }catch(Exception e) {
        // Every failure, including HTTP errors, leaves as the exception produced by ExceptionUtil,
        // and the view stays unchanged.
        throw ExceptionUtil.ConvertException(e, Client);
      }
      // Fields the server leaves out keep their old values because of the Specified checks during
      // populate.
      PopulateFromSchemaObject(serverObject, Client);
    }

    /// <summary>
    /// Call server to delete this user.
    /// </summary>
    public void Delete() {
      try { 
        // Uses Href directly, so a user built with the default constructor and no href cannot be
        // deleted.
        Client.RestClient.Delete(Href);
      }catch(Exception e) {
        throw ExceptionUtil.ConvertException(e, Client);
      }
    }

    /// <summary>
    /// Updates the user information.<p>You will need the EditUser right to create an org/user.</p>
    /// </summary>
    public User UpdateServerData() {
      // The whole view is serialized, so every field not explicitly left unset is sent in the PUT.
      EvteTo.VimAutomation.Cloud.Schema.UserType schemaObject = 
        (EvteTo.VimAutomation.Cloud.Schema.UserType)GetSchemaObject();
      // Gives subclasses a chance to adjust the outgoing schema object before it is serialized.
      BeforeUpdateServerData(schemaObject);
      // The request body is written through the client's own message converters with the declared
      // UserType.
      Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback = 
        new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject, 
          typeof(EvteTo.VimAutomation.Cloud.Schema.UserType), Client.RestClient.MessageConverters);
      Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.UserType> responseExtractor = 
        new Spring.Rest.Client.Support.MessageConverterResponseExtractor<EvteTo.VimAutomation.Cloud.Schema.UserType>(
          Client.RestClient.MessageConverters);
      EvteTo.VimAutomation.Cloud.Schema.UserType responseObject;
      try { 
        // PUT to the user's Href; the response body is parsed back into a UserType.
        responseObject = Client.RestClient.Execute<EvteTo.VimAutomation.Cloud.Schema.UserType>(Href, 
          Spring.Http.HttpMethod.PUT, 
          requestCallback,
          responseExtractor);
      }catch(Exception e) {
        throw ExceptionUtil.ConvertException(e, Client);
      }
      // The server's answer becomes a new User; this instance is not refreshed and keeps its
      // pre-update values.
      User newObject = new User(responseObject, Client);
      return newObject;
    }

    /// <summary>
    /// Unlocks the user account.
    /// </summary>
    public virtual void Unlock() {
      // The unlock action takes no body, so null is posted.
      object requestObject = null;
      // The id in the template is filled from this user's Href against the client base address.
      string operationUri = CmUtil.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, 
                                            Href, "/admin/user/{id}/action/unlock");
      try { 
        // The response body is not read; only a thrown error signals failure.
        Client.RestClient.PostForMessage(operationUri,
          requestObject);
      }catch(Exception e) {
        throw ExceptionUtil.ConvertException(e, Client);
      }
    }
    #endregion
    #endregion
  }
}

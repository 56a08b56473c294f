/*
 * Holds an LDAP connection configuration as an editable object and moves it to and from the
 * LdapSettingsType schema object. PopulateFromSchemaObject copies the schema fields into private
 * fields and wraps the nested user and group attribute blocks in their own views. GetSchemaObject
 * does the reverse and builds a schema object for sending. UpdateViewData reads the settings with
 * a GET and repopulates this instance, while UpdateServerData serializes this instance, sends it
 * with a PUT and wraps the reply in a new LdapSettings. Optional counts are nullable ints here and
 * a value plus Specified flag pair in the schema.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
using Spring.Rest.Client;
using Spring.Rest.Client.Support;

namespace EvteTo.VimAutomation.Cloud.Views
{
   public partial class LdapSettings : Resource
   {
      // Serialized fields
      private string _hostName;
      private int _port;
      private bool _isSsl;
      private bool _isSslAcceptAll;
      private string _realm;
      private bool _pagedSearchDisabled;
      /// <summary>
      /// _pageSize, _maxResults and _maxUserGroups are nullable so an absent value can be told
      /// apart from zero; each maps to a value plus Specified flag on the schema object.
      /// </summary>
      private int? _pageSize;
      private int? _maxResults;
      private int? _maxUserGroups;
      private string _searchBase;
      private string _userName;
      private string _password;
      private string _authenticationMechanism;
      private string _groupSearchBase;
      private bool _isGroupSearchBaseEnabled;
      private string _connectorType;
      private LdapUserAttributes _userAttributes;
      private LdapGroupAttributes _groupAttributes;


      # region Public Constructors

      /// <summary>
      /// Builds a view from a received schema object: the base constructor gets the object and
      /// client first, then this class's fields are filled from the same object.
      /// </summary>
      internal LdapSettings(LdapSettingsType schemaObject, CloudClient client) 
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      #endregion

      /// <summary>
      /// The argument must be an LdapSettingsType or the cast below throws InvalidCastException.
      /// Base fields are filled first, then the LDAP fields, and AfterUpdateFromServer runs last,
      /// once every field holds its new value.
      /// </summary>
      internal override void PopulateFromSchemaObject(Object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);

         // Cast to schema type for this object so we can extract field values
         LdapSettingsType schemaObject = (LdapSettingsType)schemaObjectData;

         _hostName = schemaObject.HostName;
         _port = schemaObject.Port;
         _isSsl = schemaObject.IsSsl;
         _isSslAcceptAll = schemaObject.IsSslAcceptAll;
         _realm = schemaObject.Realm;
         _pagedSearchDisabled = schemaObject.PagedSearchDisabled;
         // The optional counts are copied only when their Specified flag is set; otherwise the
         // field keeps its current value, which is null on an object just built from a schema
         // object. For example PageSizeSpecified false with PageSize 0 leaves _pageSize unchanged
         // rather than setting it to 0.
         if (schemaObject.PageSizeSpecified) _pageSize = schemaObject.PageSize;
         if (schemaObject.MaxResultsSpecified) _maxResults = schemaObject.MaxResults;
         if (schemaObject.MaxUserGroupsSpecified) _maxUserGroups = schemaObject.MaxUserGroups;
         _searchBase = schemaObject.SearchBase;
         _userName = schemaObject.UserName;
         _password = schemaObject.Password;
         _authenticationMechanism = schemaObject.AuthenticationMechanism;
         _groupSearchBase = schemaObject.GroupSearchBase;
         _isGroupSearchBaseEnabled = schemaObject.IsGroupSearchBaseEnabled;
         _connectorType = schemaObject.ConnectorType;
         // The nested attribute blocks become LdapUserAttributes and LdapGroupAttributes views
         // bound to the same client; GetSchemaObject converts them back.
         _userAttributes = SchemaConvertable.ConvertFromSchemaObject<LdapUserAttributes>(schemaObject.UserAttributes, client);
         _groupAttributes = SchemaConvertable.ConvertFromSchemaObject<LdapGroupAttributes>(schemaObject.GroupAttributes, client);


         AfterUpdateFromServer();
      }
      #region Constructors

      /// <summary>
      /// Creates a view from an address and client without reading anything; the LDAP fields keep
      /// their defaults (null, 0, false) until UpdateViewData or PopulateFromSchemaObject fills
      /// them.
      /// </summary>
      public LdapSettings(string href, CloudClient client)
         : base(href, client)
      {
      }

      public LdapSettings() : base() { }

      #endregion


      #region Serialized Properties

       public string HostName { get { return _hostName; } set { _hostName = value; } }
       public int Port { get { return _port; } set { _port = value; } }
       public bool IsSsl { get { return _isSsl; } set { _isSsl = value; } }
       public bool IsSslAcceptAll { get { return _isSslAcceptAll; } set { _isSslAcceptAll = value; } }
       public string Realm { get { return _realm; } set { _realm = value; } }
       public bool PagedSearchDisabled { get { return _pagedSearchDisabled; } set { _pagedSearchDisabled = value; } }
       public int? PageSize { get { return _pageSize; } set { _pageSize = value; } }
       public int? MaxResults { get { return _maxResults; } set { _maxResults = value; } }
       public int? MaxUserGroups { get { return _maxUserGroups; } set { _maxUserGroups = value; } }
       public string SearchBase { get { return _searchBase; } set { _searchBase = value; } }
       public string UserName { get { return _userName; } set { _userName = value; } }
       public string Password { get { return _password; } set { _password = value; } }
       public string AuthenticationMechanism { get { return _authenticationMechanism; } set { _authenticationMechanism = value; } }
       public string GroupSearchBase { get { return _groupSearchBase; } set { _groupSearchBase = value; } }
       public bool IsGroupSearchBaseEnabled { get { return _isGroupSearchBaseEnabled; } set { _isGroupSearchBaseEnabled = value; } }
       public string ConnectorType { get { return _connectorType; } set { _connectorType = value; } }
       public LdapUserAttributes UserAttributes { get { return _userAttributes; } set { _userAttributes = value; } }
       public LdapGroupAttributes GroupAttributes { get { return _groupAttributes; } set { _groupAttributes = value; } }

      #endregion

      #region Internal/Private Methods

      /// <summary>
      /// Builds a new LdapSettingsType from this object's current state. Common resource data comes
      /// first: type, href, extra attributes, and each extension and link converted through its own
      /// GetSchemaObject. The LDAP fields follow.
      /// </summary>
      internal override Object GetSchemaObject()
      {
         LdapSettingsType schemaObject = new LdapSettingsType();

         // Set the ivars
         schemaObject.type = base.Type;
         schemaObject.href = base.Href;
         schemaObject.AnyAttr = (System.Xml.XmlAttribute[])base.AnyAttr;
         // A null extension or link array leaves the schema array unset; an empty one yields a
         // schema array of length 0.
         if (this.VCloudExtension != null)
         {
            schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               schemaObject.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            schemaObject.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }
         schemaObject.HostName = this.HostName;
         schemaObject.Port = this.Port;
         schemaObject.IsSsl = this.IsSsl;
         schemaObject.IsSslAcceptAll = this.IsSslAcceptAll;
         schemaObject.Realm = this.Realm;
         schemaObject.PagedSearchDisabled = this.PagedSearchDisabled;

         // Each nullable count becomes a value plus Specified flag: PageSize 500 gives PageSize
         // 500 with PageSizeSpecified true, while null gives PageSizeSpecified false and leaves
         // PageSize unassigned.
         if (this.PageSize.HasValue)
         {
            schemaObject.PageSize = this.PageSize.Value;
            schemaObject.PageSizeSpecified = true;
         }
         else
         {
            schemaObject.PageSizeSpecified = false;
         }

         if (this.MaxResults.HasValue)
         {
            schemaObject.MaxResults = this.MaxResults.Value;
            schemaObject.MaxResultsSpecified = true;
         }
         else
         {
            schemaObject.MaxResultsSpecified = false;
         }

         if (this.MaxUserGroups.HasValue)
         {
            schemaObject.MaxUserGroups = this.MaxUserGroups.Value;
            schemaObject.MaxUserGroupsSpecified = true;
         }
         else
         {
            schemaObject.MaxUserGroupsSpecified = false;
         }

         schemaObject.SearchBase = this.SearchBase;
         schemaObject.UserName = this.UserName;
         schemaObject.Password = this.Password;
         schemaObject.AuthenticationMechanism = this.AuthenticationMechanism;
         schemaObject.GroupSearchBase = this.GroupSearchBase;
         schemaObject.IsGroupSearchBaseEnabled = this.IsGroupSearchBaseEnabled;
         schemaObject.ConnectorType = this.ConnectorType;

         // Null attribute blocks are skipped, so the schema's nested objects stay unassigned.
         if (this.UserAttributes != null)
         {
             schemaObject.UserAttributes = (LdapUserAttributesType)this.UserAttributes.GetSchemaObject();
         }
         if (this.GroupAttributes != null)
         {
             schemaObject.GroupAttributes = (LdapGroupAttributesType)this.GroupAttributes.GetSchemaObject();
         }

         return schemaObject;
      }

      #endregion

      #region Helper/Update Methods


      /// <summary>
      /// Refreshes this instance in place by GETting the schema object from GetHref. A failed
      /// request is rethrown as the exception ExceptionUtil.ConvertException builds;
      /// PopulateFromSchemaObject is then never reached, so the fields keep their old values.
      /// </summary>
      public override void UpdateViewData()
      {
         LdapSettingsType xmlRepresentation;
         try
         {
            xmlRepresentation = this.Client.RestClient.GetForObject<LdapSettingsType>(GetHref());
         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }
         PopulateFromSchemaObject(xmlRepresentation, Client);
      }


      /// <summary>
      /// Sends this object's state with a PUT to Href and returns a new LdapSettings built from the
      /// server's reply. This instance is not repopulated, so the returned object is the one
      /// holding the stored values.
      /// </summary>
      public LdapSettings UpdateServerData()
      {

         LdapSettingsType schemaObject = (LdapSettingsType)GetSchemaObject();

         // Receives the complete schema object after GetSchemaObject and before the request
         // callback captures it.
         BeforeUpdateServerData(schemaObject);                            

         // The callback serializes the schema object as LdapSettingsType with the client's message
         // converters, and the extractor reads the reply back into the same type.
         HttpEntityRequestCallback requestCallback = new HttpEntityRequestCallback(schemaObject, typeof(LdapSettingsType), this.Client.RestClient.MessageConverters);
         MessageConverterResponseExtractor<LdapSettingsType> responseExtractor = new MessageConverterResponseExtractor<LdapSettingsType>(this.Client.RestClient.MessageConverters);

         LdapSettingsType responseObject;
         try
         {
            responseObject = this.Client.RestClient.Execute<LdapSettingsType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);

         }
         catch (Exception e)
         {
            throw ExceptionUtil.ConvertException(e, this.Client);
         }

         LdapSettings returnValue = new LdapSettings(responseObject, this.Client);
         return returnValue;
      }
      #endregion
   }
}

/*
 * Represents a custom LDAP configuration for an organization as an editable view. It holds the
 * server host and port, SSL switches, realm and search bases, bind credentials and mechanism,
 * connector type, and nested views for the user and group attribute mappings.
 * PopulateFromSchemaObject copies a schema object into the private fields and turns the two
 * attribute objects into their own views. GetSchemaObject rebuilds a fresh schema object from the
 * public properties. The two SSL flags are the only fields of Nullable type and travel through
 * Specified flags; the other scalar fields are copied directly in both directions.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{

   public  class CustomOrgLdapSettings : VCloudExtensible { 
      private string _hostName;
      private int _port;
      private System.Nullable<bool> _isSsl;
      private System.Nullable<bool> _isSslAcceptAll;
      private string _realm;
      private string _searchBase;
      private string _userName;
      private string _password;
      private string _authenticationMechanism;
      private string _groupSearchBase;
      private bool _isGroupSearchBaseEnabled;
      private string _connectorType;
      private OrgLdapUserAttributes _userAttributes;
      private OrgLdapGroupAttributes _groupAttributes;

      internal CustomOrgLdapSettings(EvteTo.VimAutomation.Cloud.Schema.CustomOrgLdapSettingsType schemaObject, CloudClient client) : base(schemaObject, client) {
         PopulateFromSchemaObject(schemaObject, client);
      }


      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         EvteTo.VimAutomation.Cloud.Schema.CustomOrgLdapSettingsType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.CustomOrgLdapSettingsType) schemaObjectData;

         _hostName = schemaObject.HostName;
         
         // Port is a plain int with no Specified flag, so it is always copied exactly as the
         // schema object holds it.
         _port = schemaObject.Port;
         

         // The SSL flags are copied only when their Specified flag is set. A missing flag leaves
         // the field untouched, which is null on a fresh view, so an unset flag stays distinct
         // from false.
         if (schemaObject.IsSslSpecified) {
            _isSsl = schemaObject.IsSsl;
         }

         if (schemaObject.IsSslAcceptAllSpecified) {
            _isSslAcceptAll = schemaObject.IsSslAcceptAll;
         }

         _realm = schemaObject.Realm;
         

         _searchBase = schemaObject.SearchBase;
         
         _userName = schemaObject.UserName;
         
         // The password is carried as a plain string in both directions. Whatever the schema
         // object holds in this member is kept on the view and returned by GetSchemaObject.
         _password = schemaObject.Password;
         
         _authenticationMechanism = schemaObject.AuthenticationMechanism;
         
         _groupSearchBase = schemaObject.GroupSearchBase;
         
         // IsGroupSearchBaseEnabled has no Specified flag and is always copied, even when
         // GroupSearchBase is null.
         _isGroupSearchBaseEnabled = schemaObject.IsGroupSearchBaseEnabled;
         
         _connectorType = schemaObject.ConnectorType;
         

         // Both attribute mappings become views bound to the same client. This happens after all
         // scalar fields are set and before AfterUpdateFromServer runs.
         _userAttributes = ConvertFromSchemaObject<OrgLdapUserAttributes>(schemaObject.UserAttributes, client);
         _groupAttributes = ConvertFromSchemaObject<OrgLdapGroupAttributes>(schemaObject.GroupAttributes, client);
         AfterUpdateFromServer();
      }

      /// <summary>
      /// Creates an empty settings object for building a configuration locally. Port stays 0 and
      /// both plain booleans stay false until they are set.
      /// </summary>
      public CustomOrgLdapSettings() {
      }


      // HostName
      public string HostName {
         get {
            return this._hostName;
         }
         set {
            this._hostName = value;
         }
      }


      // Port
      public int Port {
         get {
            return this._port;
         }
         set {
            this._port = value;
         }
      }


      // IsSsl
      public System.Nullable<bool> IsSsl {
         get {
            return this._isSsl;
         }
         set {
            this._isSsl = value;
         }
      }


      // IsSslAcceptAll
      public System.Nullable<bool> IsSslAcceptAll {
         get {
            return this._isSslAcceptAll;
         }
         set {
            this._isSslAcceptAll = value;
         }
      }


      // Realm
      public string Realm {
         get {
            return this._realm;
         }
         set {
            this._realm = value;
         }
      }


      // SearchBase
      public string SearchBase {
         get {
            return this._searchBase;
         }
         set {
            this._searchBase = value;
         }
      }


      // UserName
      public string UserName {
         get {
            return this._userName;
         }
         set {
            this._userName = value;
         }
      }


      // Password
      public string Password {
         get {
            return this._password;
         }
         set {
            this._password = value;
         }
      }


      // AuthenticationMechanism
      public string AuthenticationMechanism {
         get {
            return this._authenticationMechanism;
         }
         set {
            this._authenticationMechanism = value;
         }
      }


      // GroupSearchBase
      public string GroupSearchBase {
         get {
            return this._groupSearchBase;
         }
         set {
            this._groupSearchBase = value;
         }
      }


      // IsGroupSearchBaseEnabled
      public bool IsGroupSearchBaseEnabled {
         get {
            return this._isGroupSearchBaseEnabled;
         }
         set {
            this._isGroupSearchBaseEnabled = value;
         }
      }


      // ConnectorType
      public string ConnectorType {
         get {
            return this._connectorType;
         }
         set {
            this._connectorType = value;
         }
      }


      // UserAttributes
      public OrgLdapUserAttributes UserAttributes {
         get {
            return this._userAttributes;
         }
         set {
            this._userAttributes = value;
         }
      }


      // GroupAttributes
      public OrgLdapGroupAttributes GroupAttributes {
         get {
            return this._groupAttributes;
         }
         set {
            this._groupAttributes = value;
         }
      }


      internal override System.Object GetSchemaObject() {

          var result = new EvteTo.VimAutomation.Cloud.Schema.CustomOrgLdapSettingsType();
         result.AnyAttr = (System.Xml.XmlAttribute[]) this.AnyAttr;

         if (this.VCloudExtension != null) {
            result.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
            for (int i=0; i < this.VCloudExtension.Length; i++) {
                result.VCloudExtension[i] = (EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         result.HostName = HostName;
         result.Port = Port;

         // IsSsl = true gives IsSsl = true with IsSslSpecified = true. A null IsSsl only clears
         // IsSslSpecified, leaving the schema bool at false but marked as not present.
         if (IsSsl.HasValue) {
            result.IsSsl = (bool) IsSsl;
            result.IsSslSpecified = true;
         } else {
            result.IsSslSpecified = false;
         }

         if (IsSslAcceptAll.HasValue) {
            result.IsSslAcceptAll = (bool) IsSslAcceptAll;
            result.IsSslAcceptAllSpecified = true;
         } else {
            result.IsSslAcceptAllSpecified = false;
         }

         // The string fields, the group search switch and the connector type are assigned without
         // checks, so null values pass through as null.
         result.Realm = Realm;
         result.SearchBase = SearchBase;
         result.UserName = UserName;
         result.Password = Password;
         result.AuthenticationMechanism = AuthenticationMechanism;
         result.GroupSearchBase = GroupSearchBase;
         result.IsGroupSearchBaseEnabled = IsGroupSearchBaseEnabled;
         result.ConnectorType = ConnectorType;

         // Each attribute mapping is converted only when present; a null one leaves the schema
         // member unset.
         if (this.UserAttributes != null) {
            result.UserAttributes = (EvteTo.VimAutomation.Cloud.Schema.OrgLdapUserAttributesType) this.UserAttributes.GetSchemaObject();
         }

         if (this.GroupAttributes != null) {
            result.GroupAttributes = (EvteTo.VimAutomation.Cloud.Schema.OrgLdapGroupAttributesType) this.GroupAttributes.GetSchemaObject();
         }

         return result;
      }
    }
}

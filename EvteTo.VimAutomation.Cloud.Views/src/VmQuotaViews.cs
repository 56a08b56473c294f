/*
 * Wraps several organization-level schema types in view objects that copy data to and from the
 * generated schema classes. Each view fills its fields in PopulateFromSchemaObject, running the
 * base population first and AfterUpdateFromServer last. GetSchemaObject builds a fresh schema
 * object from the current properties and recurses into nested views. The Resource-derived views
 * can refetch their state with a REST GET in UpdateViewData, and three of them push edits with a
 * PUT in UpdateServerData, which returns a new view built from the server's reply. REST failures
 * are passed through ExceptionUtil.ConvertException and the result is thrown instead.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
   using EvteTo.VimAutomation.Cloud.Schema;

   /// <summary>
   /// A container for organization references.
   /// </summary>
   public class OrganizationReferences : VCloudExtensible
   {
      /// <summary>
      /// Holds the converted reference views. It stays null when the server sent none and is
      /// exposed as it is through the OrganizationReference property.
      /// </summary>
      private OrganizationReference[] _organizationReference;

      /// <summary>
      /// Builds the view from a deserialized schema object. The base constructor receives the same
      /// object, and this class's own data is filled afterwards by PopulateFromSchemaObject.
      /// </summary>
      internal OrganizationReferences(
         OrganizationReferencesType schemaObject,
         CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Fills inherited members through the base call first, then this class's references, and
      /// ends with AfterUpdateFromServer so that hook runs only once every field is set.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         // The cast throws InvalidCastException if the argument is any other schema type, so
         // callers must pass the matching OrganizationReferencesType.
         OrganizationReferencesType type = (OrganizationReferencesType)schemaObjectData;
         // When the incoming array is null the field is not touched, so a repopulated view keeps
         // any references it already held.
         if (type.OrganizationReference != null)
         {
            // A new array of the same length is allocated and filled one for one. For example,
            // three schema references give three OrganizationReference views at indexes 0 to 2.
            this._organizationReference = new OrganizationReference[type.OrganizationReference.Length];
            for (int i = 0; i < type.OrganizationReference.Length; i++)
            {
               this._organizationReference[i] = ConvertFromSchemaObject<OrganizationReference>(type.OrganizationReference[i], client);
            }
         }

         AfterUpdateFromServer();
      }


      /// <summary>
      /// Constructor for deep copy
      /// </summary>
      public OrganizationReferences()
      {
      }

      /// <summary>
      /// Returns and replaces the backing array itself, so changes made to its elements show up in
      /// the next GetSchemaObject call.
      /// </summary>
      public OrganizationReference[] OrganizationReference
      {
         get { return this._organizationReference; }
         set { this._organizationReference = value; }
      }

      /// <summary>
      /// Builds a new schema object from the current property values. Because this is a
      /// VCloudExtensible rather than a Resource, no href or type is written, only the extra
      /// attributes, the extensions and the references.
      /// </summary>
      internal override object GetSchemaObject()
      {
         OrganizationReferencesType type = new OrganizationReferencesType();

         // Extra XML attributes are carried over as they are, cast to the attribute array that the
         // schema type expects.
         type.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         // Each extension view is turned back into its schema form in the same order. A null
         // extension array leaves the schema field unset.
         if (this.VCloudExtension != null)
         {
            type.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
                type.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         // References are converted element by element at matching indexes. A null property leaves
         // the schema field unset rather than writing an empty array.
         if (this.OrganizationReference != null)
         {
            type.OrganizationReference = new OrganizationReferenceType[this.OrganizationReference.Length];
            for (int i = 0; i < this.OrganizationReference.Length; i++)
            {
                type.OrganizationReference[i] = (OrganizationReferenceType)this.OrganizationReference[i].GetSchemaObject();
            }
         }

         return type;
      }
   }

   /// <summary>
   /// Deferenced page of resource pool references
   /// </summary>
   public class OrganizationResourcePoolSet : Resource
   {
      /// <summary>
      /// Resource pool references held on this page, or null when the server sent none.
      /// </summary>
      private VimObjectRef[] _resourcePoolVimObjectRef;

      /// <summary>
      /// Builds the page view from a fetched schema object. The page's own references are filled by
      /// PopulateFromSchemaObject once the base constructor returns.
      /// </summary>
      internal OrganizationResourcePoolSet(
         OrganizationResourcePoolSetType schemaObject,
         CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Runs the base population first so that Resource members such as href and links are in
      /// place before the pool references are converted. AfterUpdateFromServer runs last.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         OrganizationResourcePoolSetType type = (OrganizationResourcePoolSetType)schemaObjectData;
         // A null array from the server leaves the field as it was, so references from an earlier
         // population survive a later one that carries none.
         if (type.ResourcePoolVimObjectRef != null)
         {
            this._resourcePoolVimObjectRef = new VimObjectRef[type.ResourcePoolVimObjectRef.Length];
            for (int i = 0; i < type.ResourcePoolVimObjectRef.Length; i++)
            {
               this._resourcePoolVimObjectRef[i] = ConvertFromSchemaObject<VimObjectRef>(type.ResourcePoolVimObjectRef[i], client);
            }
         }

         AfterUpdateFromServer();
      }


      /// <summary>
      /// Constructor for the resource at the specified URL.
      /// </summary>
      public OrganizationResourcePoolSet(string href, CloudClient client)
         : base(href, client)
      {
      }

      /// <summary>
      /// Creates a view with no data of its own. Every field stays at its default until it is set
      /// or populated.
      /// </summary>
      public OrganizationResourcePoolSet()
      {
      }

      public VimObjectRef[] ResourcePoolVimObjectRef
      {
         get { return this._resourcePoolVimObjectRef; }
         set { this._resourcePoolVimObjectRef = value; }
      }

      /// <summary>
      /// Unlike the extensible-only types, a Resource also writes type, href and links. The rebuilt
      /// object therefore still identifies the same server resource.
      /// </summary>
      internal override object GetSchemaObject()
      {
         OrganizationResourcePoolSetType type = new OrganizationResourcePoolSetType();
         type.type = this.Type;
         type.href = this.Href;

         type.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            type.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               type.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         if (this.Link != null)
         {
            type.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               type.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }

         // Pool references are converted one for one. Leaving the field unset when the property is
         // null keeps the schema object free of an empty array.
         if (this.ResourcePoolVimObjectRef != null)
         {
            type.ResourcePoolVimObjectRef = new VimObjectRefType[this.ResourcePoolVimObjectRef.Length];
            for (int i = 0; i < this.ResourcePoolVimObjectRef.Length; i++)
            {
               type.ResourcePoolVimObjectRef[i] = (VimObjectRefType)this.ResourcePoolVimObjectRef[i].GetSchemaObject();
            }
         }

         return type;
      }

      /// <summary>
      /// Pulls updated state from the server and update the local object field values.
      /// </summary>
      public override void UpdateViewData()
      {
         // Fetches the current representation from GetHref() and repopulates this instance in
         // place. The result is held in a local, so the fields are changed only after the GET
         // succeeds.
         OrganizationResourcePoolSetType schemaObject;
         try
         {
            /* REST API get call */
            schemaObject = this.Client.RestClient.GetForObject<OrganizationResourcePoolSetType>(this.GetHref());
         }
         catch (System.Exception ex)
         {
            // Any exception from the REST call is converted with the client's context, and the
            // converted exception is thrown in its place.
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         // Repopulation reuses the same path as construction, so AfterUpdateFromServer also runs
         // after each refresh.
         this.PopulateFromSchemaObject(schemaObject, Client);
      }
   }

   /// <summary>
   /// Email Settings of organization. Available only for {admin}
   /// </summary>
   public class OrgEmailSettings : Resource
   {
      /// <summary>
      /// These flags are plain bools, unlike the nullable settings in OrgGeneralSettings, so
      /// GetSchemaObject writes them back in every case, false included.
      /// </summary>
      private bool _isDefaultSmtpServer;
      private bool _isDefaultOrgEmail;
      private string _fromEmailAddress;
      private string _defaultSubjectPrefix;
      private bool _isAlertEmailToAllAdmins;
      /// <summary>
      /// Alert recipient addresses. Array assignment in both directions shares the same array with
      /// the schema object instead of copying it.
      /// </summary>
      private string[] _alertEmailTo;
      /// <summary>
      /// Nested SMTP settings, converted into their own view and turned back into schema form on
      /// write.
      /// </summary>
      private SmtpServerSettings _smtpServerSettings;

      /// <summary>
      /// Builds the view from a schema object returned by the server. This is how UpdateServerData
      /// wraps the PUT response.
      /// </summary>
      internal OrgEmailSettings(OrgEmailSettingsType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Copies the scalar settings and the recipient array straight across, then converts the
      /// nested SMTP settings into their view. AfterUpdateFromServer runs last.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         OrgEmailSettingsType type = (OrgEmailSettingsType)schemaObjectData;
         this._isDefaultSmtpServer = type.IsDefaultSmtpServer;
         this._isDefaultOrgEmail = type.IsDefaultOrgEmail;
         this._fromEmailAddress = type.FromEmailAddress;
         this._defaultSubjectPrefix = type.DefaultSubjectPrefix;
         this._isAlertEmailToAllAdmins = type.IsAlertEmailToAllAdmins;
         this._alertEmailTo = type.AlertEmailTo;
         this._smtpServerSettings = ConvertFromSchemaObject<SmtpServerSettings>(type.SmtpServerSettings, client);

         AfterUpdateFromServer();
      }


      /// <summary>
      /// Constructor for the resource at the specified URL.
      /// </summary>
      public OrgEmailSettings(string href, CloudClient client)
         : base(href, client)
      {
      }

      /// <summary>
      /// Constructor for deep copy
      /// </summary>
      public OrgEmailSettings()
      {
      }

      public bool IsDefaultSmtpServer
      {
         get { return this._isDefaultSmtpServer; }
         set { this._isDefaultSmtpServer = value; }
      }

      public bool IsDefaultOrgEmail
      {
         get { return this._isDefaultOrgEmail; }
         set { this._isDefaultOrgEmail = value; }
      }

      public string FromEmailAddress
      {
         get { return this._fromEmailAddress; }
         set { this._fromEmailAddress = value; }
      }

      public string DefaultSubjectPrefix
      {
         get { return this._defaultSubjectPrefix; }
         set { this._defaultSubjectPrefix = value; }
      }

      public bool IsAlertEmailToAllAdmins
      {
         get { return this._isAlertEmailToAllAdmins; }
         set { this._isAlertEmailToAllAdmins = value; }
      }

      public string[] AlertEmailTo
      {
         get { return this._alertEmailTo; }
         set { this._alertEmailTo = value; }
      }

      public SmtpServerSettings SmtpServerSettings
      {
         get { return this._smtpServerSettings; }
         set { this._smtpServerSettings = value; }
      }

      /// <summary>
      /// Rebuilds the schema object that UpdateServerData sends. Resource members come first, then
      /// the email settings, with scalars copied as they are.
      /// </summary>
      internal override object GetSchemaObject()
      {
         OrgEmailSettingsType type = new OrgEmailSettingsType();
         type.type = this.Type;
         type.href = this.Href;

         type.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            type.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               type.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         if (this.Link != null)
         {
            type.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               type.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }

         type.IsDefaultSmtpServer = this.IsDefaultSmtpServer;
         type.IsDefaultOrgEmail = this.IsDefaultOrgEmail;
         type.FromEmailAddress = this.FromEmailAddress;
         type.DefaultSubjectPrefix = this.DefaultSubjectPrefix;
         type.IsAlertEmailToAllAdmins = this.IsAlertEmailToAllAdmins;
         type.AlertEmailTo = this.AlertEmailTo;
         // The SMTP settings are included only when present. Otherwise the schema field keeps the
         // default the schema constructor gave it.
         if (this.SmtpServerSettings != null)
         {
            type.SmtpServerSettings = (SmtpServerSettingsType)this.SmtpServerSettings.GetSchemaObject();
         }
         return type;
      }

      /// <summary>
      /// Pulls updated state from the server and update the local object field values.
      /// </summary>
      public override void UpdateViewData()
      {
         // Same GET-then-populate pattern as the other views. A failed fetch leaves the current
         // field values untouched.
         OrgEmailSettingsType schemaObject;
         try
         {
            /* REST API get call */
            schemaObject =
               this.Client.RestClient.GetForObject<OrgEmailSettingsType>(this.GetHref());
         }
         catch (System.Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         this.PopulateFromSchemaObject(schemaObject, Client);
      }

      /// <summary>
      /// Sends the current local state to the server with a PUT to Href and returns a new
      /// OrgEmailSettings built from the response body. This instance is not repopulated, so later
      /// server-side changes appear only in the returned object.
      /// </summary>
      public OrgEmailSettings UpdateServerData()
      {
         // The schema object is built first so BeforeUpdateServerData can adjust it before it is
         // wrapped in the request callback.
         OrgEmailSettingsType updatedXmlObject = (OrgEmailSettingsType)GetSchemaObject();

         /* Perform any needed adjustments (e.g. convert back local Uri to relative Url) */
         this.BeforeUpdateServerData(updatedXmlObject);

         /* Build the rest client HttpEntity request callback */
         var requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(updatedXmlObject, typeof(OrgEmailSettingsType), this.Client.RestClient.MessageConverters);

         /*  Build an extractor object that will read the response into xml schema data type instead of (the default string)
             We do this b/c the response object type is much more specific than the general return type of PUT */
         var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<OrgEmailSettingsType>(Client.RestClient.MessageConverters);

         // Declared outside the try so it is assigned only when the PUT succeeds. On failure the
         // converted exception leaves the method before any view is built.
         OrgEmailSettingsType responseValue;
         /* Invoke the PUT request to the service */
         try
         {
            responseValue = Client.RestClient.Execute<OrgEmailSettingsType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
         }
         catch (System.Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         // The reply becomes a separate view bound to the same client, built through the internal
         // constructor that populates it.
         var connection = new OrgEmailSettings(responseValue, this.Client);
         return connection;
      }
   }


   /// <summary>
   /// General settings
   /// </summary>
   public class OrgGeneralSettings : Resource
   {
      /// <summary>
      /// Null in any of these means the setting is absent. Each maps to a schema value plus a
      /// matching Specified flag.
      /// </summary>
      private bool? _canPublishCatalogs;
      private int? _deployedVMQuota;
      private int? _storedVmQuota;
      private bool? _useServerBootSequence;
      private int? _delayAfterPowerOnSeconds;

      /// <summary>
      /// Builds the view from a schema object returned by the server, as UpdateServerData does with
      /// its PUT response.
      /// </summary>
      internal OrgGeneralSettings(OrgGeneralSettingsType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// A setting is copied only when its Specified flag is set. An unspecified setting does not
      /// clear the field, so it keeps its earlier value, or null on a fresh view.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         OrgGeneralSettingsType type = (OrgGeneralSettingsType)schemaObjectData;
         if (type.CanPublishCatalogsSpecified)
         {
            this._canPublishCatalogs = type.CanPublishCatalogs;
         }
         // For example, DeployedVMQuotaSpecified false with DeployedVMQuota 0 leaves
         // _deployedVMQuota null on a new view instead of turning it into 0.
         if (type.DeployedVMQuotaSpecified)
         {
            this._deployedVMQuota = type.DeployedVMQuota;
         }
         if (type.StoredVmQuotaSpecified)
         {
            this._storedVmQuota = type.StoredVmQuota;
         }
         if (type.UseServerBootSequenceSpecified)
         {
            this._useServerBootSequence = type.UseServerBootSequence;
         }
         if (type.DelayAfterPowerOnSecondsSpecified)
         {
            this._delayAfterPowerOnSeconds = type.DelayAfterPowerOnSeconds;
         }

         AfterUpdateFromServer();
      }


      /// <summary>
      /// Constructor for the resource at the specified URL.
      /// </summary>
      public OrgGeneralSettings(string href, CloudClient client)
         : base(href, client)
      {
      }

      /// <summary>
      /// Constructor for deep copy
      /// </summary>
      public OrgGeneralSettings()
      {
      }

      public bool? CanPublishCatalogs
      {
         get { return this._canPublishCatalogs; }
         set { this._canPublishCatalogs = value; }
      }

      public int? DeployedVMQuota
      {
         get { return this._deployedVMQuota; }
         set { this._deployedVMQuota = value; }
      }

      public int? StoredVmQuota
      {
         get { return this._storedVmQuota; }
         set { this._storedVmQuota = value; }
      }

      public bool? UseServerBootSequence
      {
         get { return this._useServerBootSequence; }
         set { this._useServerBootSequence = value; }
      }

      public int? DelayAfterPowerOnSeconds
      {
         get { return this._delayAfterPowerOnSeconds; }
         set { this._delayAfterPowerOnSeconds = value; }
      }

      /// <summary>
      /// Turns each nullable property back into a value plus a Specified flag, so an absent setting
      /// stays distinct from zero or false in the request.
      /// </summary>
      internal override object GetSchemaObject()
      {
         OrgGeneralSettingsType type = new OrgGeneralSettingsType();
         type.type = this.Type;
         type.href = this.Href;

         type.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            type.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               type.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         if (this.Link != null)
         {
            type.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               type.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }

         if (this.CanPublishCatalogs.HasValue)
         {
            type.CanPublishCatalogs = CanPublishCatalogs.Value;
            type.CanPublishCatalogsSpecified = true;
         }
         else
         {
            type.CanPublishCatalogsSpecified = false;
         }
         // For example, DeployedVMQuota of 5 writes 5 with the flag set to true. A null quota
         // writes only a false flag and leaves the schema's quota value untouched.
         if (this.DeployedVMQuota.HasValue)
         {
            type.DeployedVMQuota = DeployedVMQuota.Value;
            type.DeployedVMQuotaSpecified = true;
         }
         else
         {
            type.DeployedVMQuotaSpecified = false;
         }
         if (this.StoredVmQuota.HasValue)
         {
            type.StoredVmQuota = StoredVmQuota.Value;
            type.StoredVmQuotaSpecified = true;
         }
         else
         {
            type.StoredVmQuotaSpecified = false;
         }
         if (this.UseServerBootSequence.HasValue)
         {
            type.UseServerBootSequence = UseServerBootSequence.Value;
            type.UseServerBootSequenceSpecified = true;
         }
         else
         {
            type.UseServerBootSequenceSpecified = false;
         }
         // The delay in seconds is passed through unchanged. No range is checked here, so any int,
         // negative included, reaches the server as set.
         if (this.DelayAfterPowerOnSeconds.HasValue)
         {
            type.DelayAfterPowerOnSeconds = DelayAfterPowerOnSeconds.Value;
            type.DelayAfterPowerOnSecondsSpecified = true;
         }
         else
         {
            type.DelayAfterPowerOnSecondsSpecified = false;
         }
         return type;
      }

      /// <summary>
      /// Pulls updated state from the server and update the local object field values.
      /// </summary>
      public override void UpdateViewData()
      {
         // Same GET-then-populate pattern. Because population honours the Specified flags,
         // settings missing from the reply keep their local values.
         OrgGeneralSettingsType schemaObject;
         try
         {
            /* REST API get call */
            schemaObject =
               this.Client.RestClient.GetForObject<OrgGeneralSettingsType>(this.GetHref());
         }
         catch (System.Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         this.PopulateFromSchemaObject(schemaObject, Client);
      }

      /// <summary>
      /// Sends the settings with a PUT and returns a new view from the reply. Only settings that
      /// hold a value are flagged as specified in the request, and this instance is left unchanged.
      /// </summary>
      public OrgGeneralSettings UpdateServerData()
      {
         OrgGeneralSettingsType updatedXmlObject = (OrgGeneralSettingsType)GetSchemaObject();

         /* Perform any needed adjustments (e.g. convert back local Uri to relative Url) */
         this.BeforeUpdateServerData(updatedXmlObject);

         /* Build the rest client HttpEntity request callback */
         var requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(updatedXmlObject, typeof(OrgGeneralSettingsType), this.Client.RestClient.MessageConverters);

         /*  Build an extractor object that will read the response into xml schema data type instead of (the default string)
             We do this b/c the response object type is much more specific than the general return type of PUT */
         var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<OrgGeneralSettingsType>(Client.RestClient.MessageConverters);

         OrgGeneralSettingsType responseValue;
         /* Invoke the PUT request to the service */
         try
         {
            responseValue = Client.RestClient.Execute<OrgGeneralSettingsType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
         }
         catch (System.Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         // The returned view is populated from the response, so its nullable settings reflect what
         // the server reported as specified.
         var connection = new OrgGeneralSettings(responseValue, this.Client);
         return connection;
      }
   }

   /// <summary>
   /// Extended parameters for group object classes and attribute names.
   /// </summary>
   public class OrgLdapGroupAttributes : VCloudExtensible
   {
      /// <summary>
      /// LDAP group attribute names, all plain strings copied both ways without any checks. Null
      /// stays null in either direction.
      /// </summary>
      private string _objectClass;
      private string _objectIdentifier;
      private string _groupName;
      private string _membership;
      private string _membershipIdentifier;
      private string _backLinkIdentifier;

      /// <summary>
      /// Builds the view from its schema object. The base constructor receives the same object
      /// before PopulateFromSchemaObject fills the attribute names.
      /// </summary>
      internal OrgLdapGroupAttributes(OrgLdapGroupAttributesType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Copies the six attribute names directly after the base population, then runs
      /// AfterUpdateFromServer.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         OrgLdapGroupAttributesType type = (OrgLdapGroupAttributesType)schemaObjectData;
         this._objectClass = type.ObjectClass;
         this._objectIdentifier = type.ObjectIdentifier;
         this._groupName = type.GroupName;
         this._membership = type.Membership;
         this._membershipIdentifier = type.MembershipIdentifier;
         this._backLinkIdentifier = type.BackLinkIdentifier;

         AfterUpdateFromServer();
      }


      /// <summary>
      /// Constructor for deep copy
      /// </summary>
      public OrgLdapGroupAttributes()
      {
      }

      public string ObjectClass
      {
         get { return this._objectClass; }
         set { this._objectClass = value; }
      }

      public string ObjectIdentifier
      {
         get { return this._objectIdentifier; }
         set { this._objectIdentifier = value; }
      }

      public string GroupName
      {
         get { return this._groupName; }
         set { this._groupName = value; }
      }

      public string Membership
      {
         get { return this._membership; }
         set { this._membership = value; }
      }

      public string MembershipIdentifier
      {
         get { return this._membershipIdentifier; }
         set { this._membershipIdentifier = value; }
      }

      public string BackLinkIdentifier
      {
         get { return this._backLinkIdentifier; }
         set { this._backLinkIdentifier = value; }
      }

      /// <summary>
      /// As with OrganizationReferences, no href, type or links are written, only the extra
      /// attributes, the extensions and the six names.
      /// </summary>
      internal override object GetSchemaObject()
      {
         OrgLdapGroupAttributesType type = new OrgLdapGroupAttributesType();

         type.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            type.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
                type.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }

         type.ObjectClass = this.ObjectClass;
         type.ObjectIdentifier = this.ObjectIdentifier;
         type.GroupName = this.GroupName;
         type.Membership = this.Membership;
         type.MembershipIdentifier = this.MembershipIdentifier;
         type.BackLinkIdentifier = this.BackLinkIdentifier;

         return type;
      }
   }

   /// <summary>
   /// LDAP Settings for organization
   /// </summary>
   public class OrgLdapSettings : Resource
   {
      /// <summary>
      /// LDAP mode and custom users OU as strings, plus the optional nested custom LDAP settings
      /// view.
      /// </summary>
      private string _orgLdapMode;
      private string _customUsersOu;
      private CustomOrgLdapSettings _customOrgLdapSettings;

      /// <summary>
      /// Builds the view from a schema object, which includes the PUT response wrapped by
      /// UpdateServerData.
      /// </summary>
      internal OrgLdapSettings(OrgLdapSettingsType schemaObject, CloudClient client)
         : base(schemaObject, client)
      {
         PopulateFromSchemaObject(schemaObject, client);
      }

      /// <summary>
      /// Copies the mode and OU strings after the base population and converts the nested custom
      /// settings into their view before AfterUpdateFromServer runs.
      /// </summary>
      internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
      {
         base.PopulateFromSchemaObject(schemaObjectData, client);
         OrgLdapSettingsType type = (OrgLdapSettingsType)schemaObjectData;
         this._orgLdapMode = type.OrgLdapMode;
         this._customUsersOu = type.CustomUsersOu;
         this._customOrgLdapSettings = ConvertFromSchemaObject<CustomOrgLdapSettings>(type.CustomOrgLdapSettings, client);

         AfterUpdateFromServer();
      }


      /// <summary>
      /// Constructor for the resource at the specified URL.
      /// </summary>
      public OrgLdapSettings(string href, CloudClient client)
         : base(href, client)
      {
      }

      /// <summary>
      /// Constructor for deep copy
      /// </summary>
      public OrgLdapSettings()
      {
      }

      public string OrgLdapMode
      {
         get { return this._orgLdapMode; }
         set { this._orgLdapMode = value; }
      }

      public string CustomUsersOu
      {
         get { return this._customUsersOu; }
         set { this._customUsersOu = value; }
      }

      public CustomOrgLdapSettings CustomOrgLdapSettings
      {
         get { return this._customOrgLdapSettings; }
         set { this._customOrgLdapSettings = value; }
      }

      /// <summary>
      /// Rebuilds the schema object with Resource members first, then the mode, the OU and, if
      /// present, the nested custom settings.
      /// </summary>
      internal override object GetSchemaObject()
      {
         OrgLdapSettingsType type = new OrgLdapSettingsType();
         type.type = this.Type;
         type.href = this.Href;

         type.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
         if (this.VCloudExtension != null)
         {
            type.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
            for (int i = 0; i < this.VCloudExtension.Length; i++)
            {
               type.VCloudExtension[i] = (VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
            }
         }
         if (this.Link != null)
         {
            type.Link = new LinkType[this.Link.Length];
            for (int i = 0; i < this.Link.Length; i++)
            {
               type.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
            }
         }
         type.OrgLdapMode = this.OrgLdapMode;
         type.CustomUsersOu = this.CustomUsersOu;
         // The nested settings are converted only when present. Otherwise the schema field keeps
         // its default.
         if (this.CustomOrgLdapSettings != null)
         {
            type.CustomOrgLdapSettings = (CustomOrgLdapSettingsType)this.CustomOrgLdapSettings.GetSchemaObject();
         }
         return type;
      }

      /// <summary>
      /// Pulls updated state from the server and update the local object field values.
      /// </summary>
      public override void UpdateViewData()
      {
         // Same GET-then-populate pattern as the other settings views. The fields change only
         // after a successful fetch.
         OrgLdapSettingsType schemaObject;
         try
         {
            /* REST API get call */
            schemaObject =
               this.Client.RestClient.GetForObject<OrgLdapSettingsType>(this.GetHref());
         }
         catch (System.Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         this.PopulateFromSchemaObject(schemaObject, Client);
      }

      /// <summary>
      /// Sends the LDAP settings with a PUT to Href and returns a new view from the reply. This
      /// instance keeps its own state and is not refreshed.
      /// </summary>
      public OrgLdapSettings UpdateServerData()
      {
         OrgLdapSettingsType updatedXmlObject = (OrgLdapSettingsType)GetSchemaObject();

         /* Perform any needed adjustments (e.g. convert back local Uri to relative Url) */
         this.BeforeUpdateServerData(updatedXmlObject);

         /* Build the rest client HttpEntity request callback */
         var requestCallback = new Spring.Rest.Client.Support.HttpEntityRequestCallback(updatedXmlObject, typeof(OrgLdapSettingsType), this.Client.RestClient.MessageConverters);

         /*  Build an extractor object that will read the response into xml schema data type instead of (the default string)
             We do this b/c the response object type is much more specific than the general return type of PUT */
         var responseExtractor = new Spring.Rest.Client.Support.MessageConverterResponseExtractor<OrgLdapSettingsType>(Client.RestClient.MessageConverters);

         OrgLdapSettingsType responseValue;
         /* Invoke the PUT request to the service */
         try
         {
            // The response extractor reads the reply into OrgLdapSettingsType, so the result can
            // be passed directly to the internal constructor below.
            responseValue = Client.RestClient.Execute<OrgLdapSettingsType>(this.Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
         }
         catch (System.Exception ex) {
            throw ExceptionUtil.ConvertException(ex, this.Client);
         }
         var connection = new OrgLdapSettings(responseValue, this.Client);
         return connection;
      }
   }
}

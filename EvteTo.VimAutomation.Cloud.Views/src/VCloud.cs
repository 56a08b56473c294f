/*
 * Represents the top-level administrative view of the cloud. It holds references to organizations,
 * provider VDCs, rights, roles and networks, and offers calls that create or fetch admin objects
 * on the server. Data arrives through PopulateFromSchemaObject, either from the internal
 * constructor or from UpdateViewData, which fetches the object again from its href;
 * GetSchemaObject turns the view back into schema form. Create calls convert the given view, POST
 * it to a composed URL and wrap the reply in a new view. Get calls build a URL under Href from a
 * kind segment and a trimmed id, then let the client load the view. Every server call sends
 * failures through ExceptionUtil.ConvertException with the client.
 */
using System;
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views {
    using EvteTo.VimAutomation.Cloud.Views.Util;

    // ReSharper disable UnusedMember.Global, RedundantNameQualifier, InconsistentNaming
    // ReSharper disable RedundantUsingDirective, RedundantBaseQualifier
    // ReSharper disable PartialTypeWithSinglePart, PartialMethodWithSinglePart, RedundantNameQualifier

    /// <remarks/>
    public class VCloud : CloudServer {
        #region Private members
        /// <summary>
        /// These five reference holders are set only by PopulateFromSchemaObject or their setters,
        /// and GetSchemaObject writes each one back only when it is not null.
        /// </summary>
        private OrganizationReferences _organizationReferences;
        private ProviderVdcReferences _providerVdcReferences;
        private RightReferences _rightReferences;
        private RoleReferences _roleReferences;
        private Networks _networks;
        #endregion Private members
        #region Constructors
        /// <summary>
        /// Fills every level from a schema object already received, with no server call.
        /// </summary>
        internal VCloud(EvteTo.VimAutomation.Cloud.Schema.VCloudType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            // Base fields are filled first; AfterUpdateFromServer runs once all five references
            // are set.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.VCloudType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VCloudType)(schemaObjectData));
            // Each block becomes its own view bound to the same client. All five are assigned
            // without a null check, so a reload replaces every one with whatever the new response
            // holds.
            this._organizationReferences = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.OrganizationReferences>(schemaObject.OrganizationReferences, client);
            this._providerVdcReferences = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.ProviderVdcReferences>(schemaObject.ProviderVdcReferences, client);
            this._rightReferences = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.RightReferences>(schemaObject.RightReferences, client);
            this._roleReferences = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.RoleReferences>(schemaObject.RoleReferences, client);
            this._networks = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Networks>(schemaObject.Networks, client);
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public OrganizationReferences OrganizationReferences {
            get {
                return this._organizationReferences;
            }
            set {
                this._organizationReferences = value;
            }
        }
        /// <remarks/>
        public ProviderVdcReferences ProviderVdcReferences {
            get {
                return this._providerVdcReferences;
            }
            set {
                this._providerVdcReferences = value;
            }
        }
        /// <remarks/>
        public RightReferences RightReferences {
            get {
                return this._rightReferences;
            }
            set {
                this._rightReferences = value;
            }
        }
        /// <remarks/>
        public RoleReferences RoleReferences {
            get {
                return this._roleReferences;
            }
            set {
                this._roleReferences = value;
            }
        }
        /// <remarks/>
        public Networks Networks {
            get {
                return this._networks;
            }
            set {
                this._networks = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            // Built from the current property values, not from the last server response, so
            // changes made through the setters are what gets written.
            EvteTo.VimAutomation.Cloud.Schema.VCloudType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VCloudType();
            schemaObject.id = this.Id;
            schemaObject.name = this.Name;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            // Each extension and link view is converted by its own GetSchemaObject and cast to the
            // schema element type; a null array stays null.
            if ((this.VCloudExtension != null)) {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; (i < this.VCloudExtension.Length); i = (i + 1)) {
                    schemaObject.VCloudExtension[i] = ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject()));
                }
            }
            if ((this.Link != null)) {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; (i < this.Link.Length); i = (i + 1)) {
                    schemaObject.Link[i] = ((EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject()));
                }
            }
            schemaObject.Description = this.Description;
            if ((this.Tasks != null)) {
                schemaObject.Tasks = ((EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)(this.Tasks.GetSchemaObject()));
            }
            // Reference blocks left null are not written, so the schema object keeps its default
            // for them.
            if ((this.OrganizationReferences != null)) {
                schemaObject.OrganizationReferences = ((EvteTo.VimAutomation.Cloud.Schema.OrganizationReferencesType)(this.OrganizationReferences.GetSchemaObject()));
            }
            if ((this.ProviderVdcReferences != null)) {
                schemaObject.ProviderVdcReferences = ((EvteTo.VimAutomation.Cloud.Schema.ProviderVdcReferencesType)(this.ProviderVdcReferences.GetSchemaObject()));
            }
            if ((this.RightReferences != null)) {
                schemaObject.RightReferences = ((EvteTo.VimAutomation.Cloud.Schema.RightReferencesType)(this.RightReferences.GetSchemaObject()));
            }
            if ((this.RoleReferences != null)) {
                schemaObject.RoleReferences = ((EvteTo.VimAutomation.Cloud.Schema.RoleReferencesType)(this.RoleReferences.GetSchemaObject()));
            }
            if ((this.Networks != null)) {
                schemaObject.Networks = ((EvteTo.VimAutomation.Cloud.Schema.NetworksType)(this.Networks.GetSchemaObject()));
            }
            return schemaObject;
        }

        /// <summary>
        /// Refreshes data from the server.
        /// </summary>
        public override void UpdateViewData() {
            // Declared outside the try so it is definitely assigned afterwards; the catch always
            // throws, so repopulating only runs with a loaded object.
            EvteTo.VimAutomation.Cloud.Schema.VCloudType reloadedObject;
            try {
            // Reloads the whole object from its own href. On failure the converted exception is
            // thrown and no field of this view changes.
            reloadedObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VCloudType>(this.GetHref());
            } catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            // Goes through the same path as construction, so the reference views are replaced with
            // new ones.
            this.PopulateFromSchemaObject(reloadedObject, this.Client);
        }
        #endregion Getters and Setters
        /// <remarks/>
        protected internal override string GetRetrievalMetaUri() {
            // Returns a fixed path that does not depend on this instance's href.
            return "/admin/";
        }
        #region Operations
        /// <summary>
        /// Create a new administrative organization.
        /// </summary>
        /// <param name="adminOrg">new org object.</param>
        /// <returns>
        /// The created org object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual AdminOrg CreateOrg(AdminOrg adminOrg) {
            // The given AdminOrg is converted to schema form first. The method returns a separate
            // view built from the server reply and does not fill in the object passed in.
            EvteTo.VimAutomation.Cloud.Schema.AdminOrgType schemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<EvteTo.VimAutomation.Cloud.Schema.AdminOrgType>(adminOrg);
            EvteTo.VimAutomation.Cloud.Schema.AdminOrgType responseObject;
            // The target URL combines the client's base address, this object's href and the orgs
            // path; how they are joined is left to CommonUtils.ComposeOperationHref.
            string href = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/orgs");
            try {
                // Any failure of the POST, including a bad reply, is converted with the client
                // before leaving the method.
                responseObject = this.Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.AdminOrgType>(href, schemaObject);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
            // The new view is bound to the same client as this one.
            AdminOrg ret = new AdminOrg(responseObject, Client);
            return ret;
        }

        /// <summary>
        /// Create a new role.
        /// </summary>
        /// <param name="role">new role object.</param>
        /// <returns>
        /// The created role object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual Role CreateRole(Role role) {
            // Same sequence as CreateOrg, using the role schema type and the roles path.
            EvteTo.VimAutomation.Cloud.Schema.RoleType schemaObject = CommonUtils.ConvertSingleObjectToSchemaObject<EvteTo.VimAutomation.Cloud.Schema.RoleType>(role);
            EvteTo.VimAutomation.Cloud.Schema.RoleType responseObject;
            string href = CommonUtils.ComposeOperationHref(this.Client.RestClient.BaseAddress.AbsoluteUri, this.Href, "/admin/roles");
            try {
                responseObject = this.Client.RestClient.PostForObject<EvteTo.VimAutomation.Cloud.Schema.RoleType>(href, schemaObject);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
            Role ret = new Role(responseObject, Client);
            return ret;
        }

        /// <summary>
        /// Get a catalog.
        /// </summary>
        /// <param name="id">catalog id.</param>
        /// <returns>
        /// Catalog object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual AdminCatalog GetCatalog(String id) {
            // The id goes through TrimUriUrnPrefix, is appended after the catalog segment, and is
            // joined onto Href by BuildUrl.
            String href = CommonUtils.BuildUrl(Href, "catalog/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                // The cast sits inside the try, so a view of an unexpected type raises
                // InvalidCastException, which is also passed through
                // ExceptionUtil.ConvertException.
                return (AdminCatalog)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get extension.
        /// </summary>
        /// <returns>
        /// VELLATROExtension object.
        /// </returns>
        /// <available_since>v1.0</available_since>
        /// <ISBeta/>
        public virtual VELLATROExtension GetExtension() {
            // No id is needed here: the path is the fixed extension segment under Href.
            String href = CommonUtils.BuildUrl(Href, "extension");
            try {
                return (VELLATROExtension)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get a group in the local organization.
        /// </summary>
        /// <param name="id">group id.</param>
        /// <returns>
        /// Group object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual Group GetGroup(String id) {
            // Same lookup pattern as GetCatalog, under the group segment.
            String href = CommonUtils.BuildUrl(Href, "group/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                return (Group)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get a network.
        /// </summary>
        /// <param name="id">network id.</param>
        /// <returns>
        /// Network object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual Network GetNetwork(String id) {
            String href = CommonUtils.BuildUrl(Href, "network/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                // Returns the view as the Network base type, so callers may need to check which
                // subclass they received.
                return (Network)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get an organization.
        /// </summary>
        /// <param name="id">organization id.</param>
        /// <returns>
        /// Organization object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual AdminOrg GetOrg(String id) {
            String href = CommonUtils.BuildUrl(Href, "org/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                // Returned as AdminOrg, the same view type that CreateOrg produces.
                return (AdminOrg)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get a provider virtual data center.
        /// </summary>
        /// <param name="id">virtual data center id.</param>
        /// <returns>
        /// Provider vdc object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual ProviderVdc GetProvidervdc(String id) {
            // The path segment is providervdc, all in lower case.
            String href = CommonUtils.BuildUrl(Href, "providervdc/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                return (ProviderVdc)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get a right.
        /// </summary>
        /// <param name="id">right id.</param>
        /// <returns>
        /// Right object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual Right GetRight(String id) {
            String href = CommonUtils.BuildUrl(Href, "right/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                return (Right)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get a role.
        /// </summary>
        /// <param name="id">role id.</param>
        /// <returns>
        /// Role object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual Role GetRole(String id) {
            String href = CommonUtils.BuildUrl(Href, "role/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                return (Role)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get a user in the local organization.
        /// </summary>
        /// <param name="id">user id.</param>
        /// <returns>
        /// User object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual User GetUser(String id) {
            String href = CommonUtils.BuildUrl(Href, "user/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                return (User)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }

        /// <summary>
        /// Get a virtual data center.
        /// </summary>
        /// <param name="id">virtual data center id.</param>
        /// <returns>
        /// Virtual data center object.
        /// </returns>
        /// <available_since>v0.9</available_since>
        public virtual AdminVdc GetVdc(String id) {
            String href = CommonUtils.BuildUrl(Href, "vdc/" + CommonUtils.TrimUriUrnPrefix(id));
            try {
                // Returned as AdminVdc; the cast fails inside the try if the client loads another
                // kind of view.
                return (AdminVdc)Client.GetView(href);
            } catch (Exception exception) {
                throw ExceptionUtil.ConvertException(exception, Client);
            }
        }
        #endregion Operations
        #region Public Standard Constructors
        /// <remarks/>
        public VCloud(string href, CloudClient client) : 
                base(href, client) {
        }
        /// <remarks/>
        public VCloud() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
    // ReSharper restore InconsistentNaming
}

/*
 * Represents an organization as seen through the admin REST endpoints: it holds the organization's
 * settings and its lists of users, groups, catalogs, vdcs and networks, on top of the fields that
 * Org keeps. Server data comes in as a VM.AdminOrgType, which PopulateFromSchemaObject converts
 * into these view fields. GetSchemaObject does the reverse and builds the payload that
 * UpdateServerData sends with a PUT. The Create methods follow one pattern: convert the argument
 * to its schema type, compose a URI from the client's base address, this org's Href and an
 * "/admin/org/{id}/..." template, POST it, and wrap the reply in a new view bound to the same
 * Client. Every REST call here is wrapped so that any exception is rethrown through
 * ExceptionUtil.ConvertException.
 */
using EvteTo.VimAutomation.Cloud.Views.Util;
using VM = EvteTo.VimAutomation.Cloud.Schema;
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views
{
    // Represents an Admin Org
    public class AdminOrg : Org
    {
        #region Fields

        /// <summary>
        /// These six fields are filled only by PopulateFromSchemaObject or the property setters,
        /// and GetSchemaObject reads them back; a null field is left out of the outgoing schema
        /// object.
        /// </summary>
        private OrgSettings _settings;
        private UsersList _users;
        private GroupsList _groups;
        private CatalogsList _catalogs;
        private Vdcs _vdcs;
        private Networks _networks;

        #endregion

        /// <summary>
        /// The base constructor runs first and handles the inherited fields; the admin-only fields
        /// are then filled from the same schema object.
        /// </summary>
        internal AdminOrg(VM.AdminOrgType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Refills both the inherited and the admin-only fields from a server object, so it serves
        /// both construction and UpdateViewData.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base call must come first so the inherited data, such as Href, is in place
            // before AfterUpdateFromServer runs below.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Any object that is not a VM.AdminOrgType fails this cast with an
            // InvalidCastException.
            VM.AdminOrgType schemaObject = (VM.AdminOrgType)schemaObjectData;
            // Each schema sub-object becomes its own view type and is given the same client.
            _settings = schemaObject.Settings.ConvertFromSchemaObject<OrgSettings>(client);
            _users = schemaObject.Users.ConvertFromSchemaObject<UsersList>(client);
            _groups = schemaObject.Groups.ConvertFromSchemaObject<GroupsList>(client);
            _catalogs = schemaObject.Catalogs.ConvertFromSchemaObject<CatalogsList>(client);
            _vdcs = schemaObject.Vdcs.ConvertFromSchemaObject<Vdcs>(client);
            _networks = schemaObject.Networks.ConvertFromSchemaObject<Networks>(client);

            // This is required to create stub objects for properties which value is null
            // and marked with RetrieveUri attribute
            // This should allow to get the contents, when it requested
            // For example to see the vdc object properties in AdminOrg
            // -----------------------------------------------------
            // We shoild do this for each time when we are able to get
            // some data(probably changed) from server
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Only the href and client reach the base; the six admin fields stay null until this
        /// object is populated, for example by UpdateViewData.
        /// </summary>
        public AdminOrg(string href, CloudClient client)
            : base(href, client)
        {
        }

        /// <summary>
        /// Leaves every field at its default, including the six admin fields.
        /// </summary>
        public AdminOrg()
        {
        }

        #region Properties

        // Settings of this organization.
        public OrgSettings Settings
        {
            get
            {
                return _settings;
            }
            // Each setter replaces only the local value; nothing reaches the server until
            // UpdateServerData sends the result of GetSchemaObject.
            set
            {
                _settings = value;
            }
        }

        // List of references to the users that exist in the organization. 
        public UsersList Users
        {
            get
            {
                return _users;
            }
            set
            {
                _users = value;
            }
        }

        // List of references to the groups that exist in the organization.
        public GroupsList Groups
        {
            get
            {
                return _groups;
            }
            set
            {
                _groups = value;
            }
        }

        // List of references to the catalogs that exist in the organization. 
        public CatalogsList Catalogs
        {
            get
            {
                return _catalogs;
            }
            set
            {
                _catalogs = value;
            }
        }

        // List of references to the virtual data centers that exist in the organization.
        public Vdcs Vdcs
        {
            get
            {
                return _vdcs;
            }
            set
            {
                _vdcs = value;
            }
        }

        // List of references to the networks that exist in the organization. 
        public Networks Networks
        {
            get
            {
                return _networks;
            }
            set
            {
                _networks = value;
            }
        }

        #endregion

        /// <summary>
        /// Builds a fresh schema object on every call, copying the inherited values and asking each
        /// nested view for its own schema object, so the result reflects the current state of this
        /// view.
        /// </summary>
        internal override object GetSchemaObject()
        {
            VM.AdminOrgType schemaObject = new VM.AdminOrgType();
            schemaObject.id = this.Id; 	// from Entity
            schemaObject.name = this.Name; 	// from Entity
            schemaObject.type = this.Type; 	// from Resource
            schemaObject.href = this.Href; 	// from Resource
            // The extension attributes are passed through as an XmlAttribute array without being
            // copied element by element.
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr; 	// from VCloudExtensible
            // A null array stays null in the schema object. Otherwise the arrays match one for
            // one, so a view with 3 extensions yields 3 converted entries in the same order.
            if (this.VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VM.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; i < this.VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VM.VCloudExtensionType)this.VCloudExtension[i].GetSchemaObject();
                }
            }
            if (this.Link != null)
            {
                schemaObject.Link = new VM.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (VM.LinkType)this.Link[i].GetSchemaObject();
                }
            }
            schemaObject.Description = this.Description; 	// from Entity
            if (Tasks != null)
                schemaObject.Tasks = (VM.TasksInProgressType)this.Tasks.GetSchemaObject(); 	// from Entity
            schemaObject.FullName = this.FullName; 	// from Org
            // The Specified flag follows the XmlSerializer convention for optional value types.
            // When IsEnabled is null the flag is false and the element is omitted, rather than
            // sending a false value the caller never set.
            if (IsEnabled.HasValue)
            {
                schemaObject.IsEnabled = this.IsEnabled.Value; 	// from Org
                schemaObject.IsEnabledSpecified = true;
            }
            else
            {
                schemaObject.IsEnabledSpecified = false;
            }
            // Child collections that are null are skipped, which leaves those schema members
            // unset.
            if (this.Settings != null)
                schemaObject.Settings = (VM.OrgSettingsType)this.Settings.GetSchemaObject(); 	// from AdminOrg
            if (this.Users != null)
                schemaObject.Users = (VM.UsersListType)this.Users.GetSchemaObject(); 	// from AdminOrg
            if (this.Groups != null)
                schemaObject.Groups = (VM.GroupsListType)this.Groups.GetSchemaObject(); 	// from AdminOrg
            if (this.Catalogs != null)
                schemaObject.Catalogs = (VM.CatalogsListType)this.Catalogs.GetSchemaObject(); 	// from AdminOrg
            if (Vdcs != null)
                schemaObject.Vdcs = (VM.VdcsType)this.Vdcs.GetSchemaObject(); 	// from AdminOrg
            if (Networks != null)
                schemaObject.Networks = (VM.NetworksType)this.Networks.GetSchemaObject(); 	// from AdminOrg
            return schemaObject;
        }

        // Update current view object data from server
        // Can lead to Data losing in current object if server data has been changed 
        public override void UpdateViewData()
        {
            // Overwrites this object with the server's current state, so any local edits not yet
            // sent are lost. If the GET fails, the exception is thrown before
            // PopulateFromSchemaObject, and the fields keep their previous values.
            VM.AdminOrgType adminOrgSchemaObject;
            try
            {
                //We make the request to server by next URI: /api/admin/org/{id} 
                adminOrgSchemaObject = Client.RestClient.GetForObject<VM.AdminOrgType>(GetHref());
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); }
            // Repopulating also repeats AfterUpdateFromServer, as the comment in
            // PopulateFromSchemaObject requires after each fetch.
            PopulateFromSchemaObject(adminOrgSchemaObject, Client);
        }

        // Retrieval meta URI of admin organization object entity
        protected internal override string GetRetrievalMetaUri()
        {
            // The {id} placeholder stands for this organization's identifier within the admin
            // path.
            return "/admin/org/{id}";
        }

        // Create an admin catalog.
        public virtual AdminCatalog CreateCatalog(AdminCatalog adminCatalog)
        {
            // The argument is only converted and is not changed by this call; the object the
            // server creates comes back as a separate instance.
            VM.AdminCatalogType schemaAdminCatalog = CommonUtils.ConvertSingleObjectToSchemaObject<VM.AdminCatalogType>(adminCatalog);
            // The URI combines the client's base address, this org's Href and the catalogs
            // template, so it targets this organization's catalog collection.
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,
                                                                        this.Href,
                                                                        "/admin/org/{id}/catalogs");
            VM.AdminCatalogType schemaResultAdminCatalog;
            try
            {
                schemaResultAdminCatalog = Client.RestClient.PostForObject<VM.AdminCatalogType>(resultUri, schemaAdminCatalog);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
            // The returned catalog is built from the server's reply, which may hold fields the
            // request lacked, and it shares this org's Client.
            AdminCatalog resultAdminCatalog = new AdminCatalog(schemaResultAdminCatalog, Client);
            return resultAdminCatalog;
        }

        // Create a group.
        public virtual Group CreateGroup(Group group)
        {
            // Uses the same convert, compose and POST steps as CreateCatalog, aimed at the groups
            // collection of this organization.
            VM.GroupType schemaGroup = CommonUtils.ConvertSingleObjectToSchemaObject<VM.GroupType>(group);
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,
                                                                        this.Href,
                                                                        "/admin/org/{id}/groups");
            VM.GroupType schemaResultGroup;
            try
            {
                schemaResultGroup = Client.RestClient.PostForObject<VM.GroupType>(resultUri, schemaGroup);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
            Group resultGroup = new Group(schemaResultGroup, Client);
            return resultGroup;
        }

        // Create metadata.
        public virtual Task CreateMetadata_Task(Metadata metadata)
        {
            // The server answers this POST with a task rather than the metadata itself, so the
            // caller gets a Task view to wait on or inspect.
            VM.MetadataType schemaMetadata = CommonUtils.ConvertSingleObjectToSchemaObject<VM.MetadataType>(metadata);
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,
                                                                        this.Href,
                                                                        "/admin/org/{id}/metadata");
            VM.TaskType schemaResultTask;
            try
            {
                schemaResultTask = Client.RestClient.PostForObject<VM.TaskType>(resultUri, schemaMetadata);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
            // The Task is a view wrapping the schema task reply and is bound to the same client.
            Task resultTask = new Task(schemaResultTask, Client);
            return resultTask;
        }

        // Create metadata. Helper overload
        public void CreateMetadata(Metadata metadata)
        {
            // Blocks until the task's Wait returns, for callers that do not need the task object;
            // errors from the POST still surface from CreateMetadata_Task.
            Task task = CreateMetadata_Task(metadata);
            task.Wait();
        }

        // Create a network.
        public virtual OrgNetwork CreateNetwork(OrgNetwork orgNetwork)
        {
            // POSTs the converted network to this organization's networks collection and returns
            // the server's version as a new OrgNetwork.
            VM.OrgNetworkType schemaOrgNetwork = CommonUtils.ConvertSingleObjectToSchemaObject<VM.OrgNetworkType>(orgNetwork);
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,
                                                                        this.Href,
                                                                        "/admin/org/{id}/networks");
            VM.OrgNetworkType schemaResultOrgNetwork;
            try
            {
                schemaResultOrgNetwork = Client.RestClient.PostForObject<VM.OrgNetworkType>(resultUri, schemaOrgNetwork);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
            OrgNetwork resultOrgNetwork = new OrgNetwork(schemaResultOrgNetwork, Client);
            return resultOrgNetwork;
        }

        // Create a user.
        public virtual User CreateUser(User user)
        {
            // POSTs the converted user to this organization's users collection; the returned User
            // comes from the reply, not from the argument.
            VM.UserType schemaUser = CommonUtils.ConvertSingleObjectToSchemaObject<VM.UserType>(user);
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,
                                                                        this.Href,
                                                                        "/admin/org/{id}/users");
            VM.UserType schemaResultUser;
            try
            {
                schemaResultUser = Client.RestClient.PostForObject<VM.UserType>(resultUri, schemaUser);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
            User resultUser = new User(schemaResultUser, Client);
            return resultUser;
        }

        // Create a virtual datacenter.
        public virtual AdminVdc CreateVdc(AdminVdc adminVdc)
        {
            // POSTs the converted vdc to this organization's vdcs collection and returns the reply
            // wrapped as an AdminVdc.
            VM.AdminVdcType schemaAdminVdc = CommonUtils.ConvertSingleObjectToSchemaObject<VM.AdminVdcType>(adminVdc);
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri,
                                                                        this.Href,
                                                                        "/admin/org/{id}/vdcs");
            VM.AdminVdcType schemaResultAdminVdc;
            try
            {
                schemaResultAdminVdc = Client.RestClient.PostForObject<VM.AdminVdcType>(resultUri, schemaAdminVdc);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
            AdminVdc resultAdminVdc = new AdminVdc(schemaResultAdminVdc, Client);
            return resultAdminVdc;
        }

        // Delete this entity.
        public void Delete()
        {
            try
            {
                // Sends a DELETE to this object's Href and leaves the local object's fields
                // untouched.
                Client.RestClient.Delete(this.Href);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
        }

        // Update this Admin Organization in the server
        public AdminOrg UpdateServerData()
        {
            // The payload is taken from the current view state, and BeforeUpdateServerData
            // receives it before it is serialized and sent.
            VM.AdminOrgType schemaObject = (VM.AdminOrgType)GetSchemaObject();
            BeforeUpdateServerData(schemaObject);

            // The request callback serializes the schema object as a VM.AdminOrgType with the
            // client's own message converters, so the PUT body matches what the client reads
            // elsewhere.
            Spring.Rest.Client.Support.HttpEntityRequestCallback requestCallback =
                new Spring.Rest.Client.Support.HttpEntityRequestCallback(schemaObject,
                                                                         typeof(VM.AdminOrgType),
                                                                         Client.RestClient.MessageConverters);
            // The extractor uses the same converters to turn the PUT response back into a
            // VM.AdminOrgType.
            Spring.Rest.Client.Support.MessageConverterResponseExtractor<VM.AdminOrgType> responseExtractor =
                    new Spring.Rest.Client.Support.MessageConverterResponseExtractor<VM.AdminOrgType>(
                    Client.RestClient.MessageConverters);

            VM.AdminOrgType schemaResultObject;
            try
            {
                // Execute is used instead of a plain put helper so that the server's response body
                // is read and returned.
                schemaResultObject = this.Client.RestClient.Execute<VM.AdminOrgType>
                                      (Href, Spring.Http.HttpMethod.PUT, requestCallback, responseExtractor);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); }



            // A new AdminOrg is returned and this instance is not refreshed, so callers must use
            // the return value to see the server's result.
            AdminOrg result = new AdminOrg(schemaResultObject, Client);
            return result;
        }

        // Retrieves metadata.
        public virtual Metadata GetMetadata()
        {
            // The metadata address is this org's Href with "/metadata" appended, rather than an
            // admin template composed from the base address.
            string queryUri = CommonUtils.BuildUrl(Href, "/metadata");
            try
            {
                // The cast is inside the try, so a response of another view type also goes through
                // ExceptionUtil.ConvertException.
                return (Metadata)Client.GetView(queryUri);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
        }

        // Retrieves the settings of an organization.
        public virtual OrgSettings GetSettings()
        {
            // Same pattern as GetMetadata with "/settings"; unlike the Settings property, this
            // always fetches from the server.
            string queryUri = CommonUtils.BuildUrl(Href, "/settings");
            try
            {
                return (OrgSettings)Client.GetView(queryUri);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); };
        }

        // Disables an organization.
        public virtual void Disable()
        {
            // The action carries no body, so null is posted and the request is identified by the
            // URI alone.
            object payload = null;

            // The URI combines the base address, this Href and the disable action template.
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/org/{id}/action/disable");

            try
            {
                // The response message is not examined; success means only that no exception was
                // raised.
                Client.RestClient.PostForMessage(resultUri, payload);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); }
        }

        // Enables an organization.
        public virtual void Enable()
        {
            object payload = null;

            // Mirrors Disable with the enable action template, posting a null body and ignoring
            // the response.
            string resultUri = CommonUtils.ComposeOperationHref(Client.RestClient.BaseAddress.AbsoluteUri, Href, "/admin/org/{id}/action/enable");
            try
            {
                Client.RestClient.PostForMessage(resultUri, payload);
            }
            catch (System.Exception ex)
            { throw ExceptionUtil.ConvertException(ex, Client); }
        }
    }
}

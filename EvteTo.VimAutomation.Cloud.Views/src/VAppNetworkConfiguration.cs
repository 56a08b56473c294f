/*
 * Converts a vApp network configuration entry between schema and view form. On top of the Resource
 * base it holds a network name, a description, a nested network configuration and an optional
 * deployed flag. PopulateFromSchemaObject fills the base first, then these fields, then calls
 * AfterUpdateFromServer. GetSchemaObject builds a new schema object from the current property
 * values and reaches nested views through their own GetSchemaObject. The flag is a nullable bool,
 * so "not given" can be told apart from false.
 */
using System;
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views {
    // ReSharper disable UnusedMember.Global, RedundantNameQualifier, InconsistentNaming
    // ReSharper disable RedundantUsingDirective, RedundantBaseQualifier
    // ReSharper disable PartialTypeWithSinglePart, PartialMethodWithSinglePart, RedundantNameQualifier

    /// <remarks/>
    public class VAppNetworkConfiguration : Resource {
        #region Private members
        private string _networkName;
        private string _description;
        private NetworkConfiguration _configuration;
        /// <summary>
        /// Null stands for a flag that the schema did not mark as specified.
        /// </summary>
        private System.Nullable<bool> _isDeployed;
        #endregion Private members
        #region Constructors
        /// <summary>
        /// Builds the view from a schema object already received, with no server call; the base
        /// handles the shared fields before this class fills its own.
        /// </summary>
        internal VAppNetworkConfiguration(EvteTo.VimAutomation.Cloud.Schema.VAppNetworkConfigurationType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException if the object is not a VAppNetworkConfigurationType.
            EvteTo.VimAutomation.Cloud.Schema.VAppNetworkConfigurationType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VAppNetworkConfigurationType)(schemaObjectData));
            // Name and description are copied even when null, so a reload clears them if the
            // response lacks them, unlike the deployed flag below.
            this._networkName = schemaObject.networkName;
            this._description = schemaObject.Description;
            // The nested configuration becomes its own view bound to the same client.
            this._configuration = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.NetworkConfiguration>(schemaObject.Configuration, client);
            // Without the specified flag, the field is left as it was.
            if (schemaObject.IsDeployedSpecified) {
                this._isDeployed = new System.Nullable<bool>(schemaObject.IsDeployed);
            }
            // Runs after all four fields are set, so the hook sees the complete object.
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public string NetworkName {
            get {
                return this._networkName;
            }
            set {
                this._networkName = value;
            }
        }
        /// <remarks/>
        public string Description {
            get {
                return this._description;
            }
            set {
                this._description = value;
            }
        }
        /// <remarks/>
        public NetworkConfiguration Configuration {
            get {
                return this._configuration;
            }
            set {
                this._configuration = value;
            }
        }
        /// <remarks/>
        public System.Nullable<bool> IsDeployed {
            get {
                return this._isDeployed;
            }
            set {
                this._isDeployed = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            EvteTo.VimAutomation.Cloud.Schema.VAppNetworkConfigurationType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VAppNetworkConfigurationType();
            schemaObject.networkName = this.NetworkName;
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            // Each extension view is turned back into schema form by its own GetSchemaObject; a
            // null array stays null and an empty one becomes an empty schema array.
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
            // A null Configuration leaves the schema's Configuration unset rather than sending an
            // empty one.
            if ((this.Configuration != null)) {
                schemaObject.Configuration = ((EvteTo.VimAutomation.Cloud.Schema.NetworkConfigurationType)(this.Configuration.GetSchemaObject()));
            }
            // Example: IsDeployed true gives IsDeployed true with IsDeployedSpecified true; null
            // gives IsDeployedSpecified false, and IsDeployed stays at its default.
            if ((this.IsDeployed != null)) {
                schemaObject.IsDeployed = this.IsDeployed.Value;
                schemaObject.IsDeployedSpecified = true;
            }
            else {
                schemaObject.IsDeployedSpecified = false;
            }
            return schemaObject;
        }
        #endregion Getters and Setters
        #region Public Standard Constructors
        /// <remarks/>
        public VAppNetworkConfiguration(string href, CloudClient client) : 
                base(href, client) {
        }
        /// <remarks/>
        public VAppNetworkConfiguration() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
}

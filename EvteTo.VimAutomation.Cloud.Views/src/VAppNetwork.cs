/*
 * Maps a vApp network between its schema form and a client-side view, adding one optional deployed
 * flag to the data the Network base class carries. The internal constructor hands the schema
 * object to the base and then fills this level through PopulateFromSchemaObject. GetSchemaObject
 * goes the other way: it builds a new schema object from the current property values and turns
 * each nested view back into schema form through that view's own GetSchemaObject.
 */
using System;
namespace EvteTo.VimAutomation.Cloud.Views {
    /// <remarks/>
    public class VAppNetwork : Network {
        #region Private members
        /// <summary>
        /// Null means the schema did not mark the flag as specified; GetSchemaObject turns null
        /// into deployedSpecified false, so the flag is left out.
        /// </summary>
        private System.Nullable<bool> _deployed;
        #endregion Private members
        #region Constructors
        /// <summary>
        /// Used when a server response becomes a view; the base constructor gets the schema object
        /// first, then this level fills its own field.
        /// </summary>
        internal VAppNetwork(EvteTo.VimAutomation.Cloud.Schema.VAppNetworkType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException if a schema object of any other type is passed in.
            EvteTo.VimAutomation.Cloud.Schema.VAppNetworkType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VAppNetworkType)(schemaObjectData));
            // The value is copied only when the schema marks it as specified; otherwise the field
            // keeps its current value.
            if (schemaObject.deployedSpecified) {
                this._deployed = new System.Nullable<bool>(schemaObject.deployed);
            }
            // Called last, so the hook runs after both the base fields and the deployed flag are
            // set.
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public System.Nullable<bool> Deployed {
            get {
                return this._deployed;
            }
            set {
                this._deployed = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            EvteTo.VimAutomation.Cloud.Schema.VAppNetworkType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VAppNetworkType();
            schemaObject.id = this.Id;
            schemaObject.name = this.Name;
            // Example: Deployed false gives deployed false with deployedSpecified true, so an
            // explicit false is still sent; only null leaves the flag out.
            if ((this.Deployed != null)) {
                schemaObject.deployed = this.Deployed.Value;
                schemaObject.deployedSpecified = true;
            }
            else {
                schemaObject.deployedSpecified = false;
            }
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            // A null array leaves the schema array null, while an empty array yields an empty
            // schema array; each element is converted by its own GetSchemaObject and cast to the
            // schema element type.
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
            // Nested views left null are not written, so the schema object keeps its default for
            // them.
            if ((this.Tasks != null)) {
                schemaObject.Tasks = ((EvteTo.VimAutomation.Cloud.Schema.TasksInProgressType)(this.Tasks.GetSchemaObject()));
            }
            if ((this.Configuration != null)) {
                schemaObject.Configuration = ((EvteTo.VimAutomation.Cloud.Schema.NetworkConfigurationType)(this.Configuration.GetSchemaObject()));
            }
            return schemaObject;
        }
        #endregion Getters and Setters
        #region Public Standard Constructors
        /// <remarks/>
        public VAppNetwork(string href, CloudClient client) : 
                base(href, client) {
        }
        /// <remarks/>
        public VAppNetwork() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
}

/*
 * Holds a list of VDC references that can be reloaded from the server. It extends Resource, so
 * besides the list it carries type, href, extra attributes, extensions and links.
 * PopulateFromSchemaObject turns each schema reference into a Reference view, and GetSchemaObject
 * turns them back. UpdateViewData fetches the list again from its href and runs the result through
 * PopulateFromSchemaObject.
 */
using System;
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views {
    // ReSharper disable UnusedMember.Global, RedundantNameQualifier, InconsistentNaming
    // ReSharper disable RedundantUsingDirective, RedundantBaseQualifier
    // ReSharper disable PartialTypeWithSinglePart, PartialMethodWithSinglePart, RedundantNameQualifier

    /// <remarks/>
    public class VdcReferences : Resource {
        #region Private members
        /// <summary>
        /// Order follows the schema array; stays null until a response with a list, or a setter
        /// call, supplies one.
        /// </summary>
        private Reference[] _vdcReference;
        #endregion Private members
        #region Constructors
        internal VdcReferences(EvteTo.VimAutomation.Cloud.Schema.VdcReferencesType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.VdcReferencesType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VdcReferencesType)(schemaObjectData));
            // A null schema list leaves the current array in place, while an empty one replaces it
            // with an empty array. Example: a response with two references yields a new
            // two-element array, filled at index 0 and 1.
            if ((schemaObject.VdcReference != null)) {
                this._vdcReference = new EvteTo.VimAutomation.Cloud.Views.Reference[schemaObject.VdcReference.Length];
                for (int i = 0; (i < schemaObject.VdcReference.Length); i = (i + 1)) {
                    this._vdcReference[i] = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Reference>(schemaObject.VdcReference[i], client);
                }
            }
            // Runs after the list is rebuilt, so the hook sees the new references.
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public Reference[] VdcReference {
            get {
                return this._vdcReference;
            }
            set {
                this._vdcReference = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            EvteTo.VimAutomation.Cloud.Schema.VdcReferencesType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VdcReferencesType();
            // Only type and href come from the base data; the extensions, links and references are
            // each rebuilt element by element.
            schemaObject.type = this.Type;
            schemaObject.href = this.Href;
            schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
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
            // Each Reference view must return a ReferenceType from GetSchemaObject, or the cast
            // throws.
            if ((this.VdcReference != null)) {
                schemaObject.VdcReference = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.VdcReference.Length];
                for (int i = 0; (i < this.VdcReference.Length); i = (i + 1)) {
                    schemaObject.VdcReference[i] = ((EvteTo.VimAutomation.Cloud.Schema.ReferenceType)(this.VdcReference[i].GetSchemaObject()));
                }
            }
            return schemaObject;
        }

        /// <summary>
        /// Refreshes data from the server.
        /// </summary>
        public override void UpdateViewData() {
            // Assigned inside the try; since the catch always throws, the populate step only runs
            // with a loaded object, and on failure the view keeps its old data.
            EvteTo.VimAutomation.Cloud.Schema.VdcReferencesType reloadedObject;
            try {
            // Loads the same schema type from this object's href.
            reloadedObject = Client.RestClient.GetForObject<EvteTo.VimAutomation.Cloud.Schema.VdcReferencesType>(this.GetHref());
            } catch (Exception e) {
                throw ExceptionUtil.ConvertException(e, Client);
            }
            this.PopulateFromSchemaObject(reloadedObject, this.Client);
        }
        #endregion Getters and Setters
        #region Public Standard Constructors
        /// <remarks/>
        public VdcReferences(string href, CloudClient client) : 
                base(href, client) {
        }
        /// <remarks/>
        public VdcReferences() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
}

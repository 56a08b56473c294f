/*
 * Lists VDCs as references and converts that list between schema and view form. It derives from
 * VCloudExtensible, so its schema form carries no href or links, and it defines no UpdateViewData.
 * Apart from the list, the only data is the extra attributes and extensions.
 * PopulateFromSchemaObject fills the list, and GetSchemaObject writes it back.
 */
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views {
    // ReSharper disable UnusedMember.Global, RedundantNameQualifier, InconsistentNaming
    // ReSharper disable RedundantUsingDirective, RedundantBaseQualifier
    // ReSharper disable PartialTypeWithSinglePart, PartialMethodWithSinglePart, RedundantNameQualifier

    /// <remarks/>
    public class Vdcs : VCloudExtensible {
        #region Private members
        /// <summary>
        /// Null until the schema supplies a list or a setter sets one; otherwise it holds one
        /// Reference view per schema entry, in the same order.
        /// </summary>
        private Reference[] _vdc;
        #endregion Private members
        #region Constructors
        internal Vdcs(EvteTo.VimAutomation.Cloud.Schema.VdcsType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.VdcsType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VdcsType)(schemaObjectData));
            // With a null schema list the field is left unchanged; an empty list gives an empty
            // array.
            if ((schemaObject.Vdc != null)) {
                this._vdc = new EvteTo.VimAutomation.Cloud.Views.Reference[schemaObject.Vdc.Length];
                for (int i = 0; (i < schemaObject.Vdc.Length); i = (i + 1)) {
                    this._vdc[i] = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Reference>(schemaObject.Vdc[i], client);
                }
            }
            // Runs after the list is built, so the hook sees the complete object.
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public Reference[] Vdc {
            get {
                return this._vdc;
            }
            set {
                this._vdc = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            EvteTo.VimAutomation.Cloud.Schema.VdcsType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VdcsType();
            // Only AnyAttr, the extensions and the VDC list are written to the schema object.
            schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            if ((this.VCloudExtension != null)) {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; (i < this.VCloudExtension.Length); i = (i + 1)) {
                    schemaObject.VCloudExtension[i] = ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject()));
                }
            }
            // A null list is left out of the schema object; each element's GetSchemaObject must
            // return a ReferenceType for the cast to succeed.
            if ((this.Vdc != null)) {
                schemaObject.Vdc = new EvteTo.VimAutomation.Cloud.Schema.ReferenceType[this.Vdc.Length];
                for (int i = 0; (i < this.Vdc.Length); i = (i + 1)) {
                    schemaObject.Vdc[i] = ((EvteTo.VimAutomation.Cloud.Schema.ReferenceType)(this.Vdc[i].GetSchemaObject()));
                }
            }
            return schemaObject;
        }
        #endregion Getters and Setters
        #region Public Standard Constructors
        /// <remarks/>
        public Vdcs() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
}

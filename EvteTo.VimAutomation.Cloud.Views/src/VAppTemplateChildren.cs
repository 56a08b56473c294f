/*
 * Holds the list of child VM templates of a vApp template and converts it between schema and view
 * form. PopulateFromSchemaObject turns each schema VM entry into a VAppTemplate view bound to the
 * same client. GetSchemaObject reverses this element by element. Apart from the list, the only
 * data is the extra attributes and extensions from VCloudExtensible.
 */
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views {
    // ReSharper disable UnusedMember.Global, RedundantNameQualifier, InconsistentNaming
    // ReSharper disable RedundantUsingDirective, RedundantBaseQualifier
    // ReSharper disable PartialTypeWithSinglePart, PartialMethodWithSinglePart, RedundantNameQualifier

    /// <remarks/>
    public class VAppTemplateChildren : VCloudExtensible {
        #region Private members
        /// <summary>
        /// Stays null unless the schema supplied a Vm list or a caller set one; otherwise it holds
        /// one view per schema entry, in the same order.
        /// </summary>
        private VAppTemplate[] _vm;
        #endregion Private members
        #region Constructors
        internal VAppTemplateChildren(EvteTo.VimAutomation.Cloud.Schema.VAppTemplateChildrenType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            // Base data is filled first, and AfterUpdateFromServer runs only after the list is
            // built.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.VAppTemplateChildrenType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VAppTemplateChildrenType)(schemaObjectData));
            // With a null list the field keeps its current value; with an empty list it becomes an
            // empty array. Example: three schema VMs give a new three-element array, filled at
            // index 0, 1 and 2.
            if ((schemaObject.Vm != null)) {
                this._vm = new EvteTo.VimAutomation.Cloud.Views.VAppTemplate[schemaObject.Vm.Length];
                for (int i = 0; (i < schemaObject.Vm.Length); i = (i + 1)) {
                    this._vm[i] = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.VAppTemplate>(schemaObject.Vm[i], client);
                }
            }
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public VAppTemplate[] Vm {
            get {
                return this._vm;
            }
            set {
                this._vm = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            EvteTo.VimAutomation.Cloud.Schema.VAppTemplateChildrenType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VAppTemplateChildrenType();
            // Only AnyAttr, the extensions and the VM list are written; there is no href or link
            // data at this level.
            schemaObject.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            if ((this.VCloudExtension != null)) {
                schemaObject.VCloudExtension = new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType[this.VCloudExtension.Length];
                for (int i = 0; (i < this.VCloudExtension.Length); i = (i + 1)) {
                    schemaObject.VCloudExtension[i] = ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(this.VCloudExtension[i].GetSchemaObject()));
                }
            }
            if ((this.Vm != null)) {
                schemaObject.Vm = new EvteTo.VimAutomation.Cloud.Schema.VAppTemplateType[this.Vm.Length];
                for (int i = 0; (i < this.Vm.Length); i = (i + 1)) {
                    // Each VAppTemplate view must return a VAppTemplateType from GetSchemaObject,
                    // or the cast throws InvalidCastException.
                    schemaObject.Vm[i] = ((EvteTo.VimAutomation.Cloud.Schema.VAppTemplateType)(this.Vm[i].GetSchemaObject()));
                }
            }
            return schemaObject;
        }
        #endregion Getters and Setters
        #region Public Standard Constructors
        /// <remarks/>
        public VAppTemplateChildren() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
}

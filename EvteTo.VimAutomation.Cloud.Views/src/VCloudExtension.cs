/*
 * Carries one extension block of arbitrary XML: a required flag plus any extra attributes and
 * child elements, converted to and from the schema extension type. PopulateFromSchemaObject copies
 * the three values as they are. GetSchemaObject puts them into a new schema object in a single
 * initializer, with no null checks.
 */
using System.Xml;
namespace EvteTo.VimAutomation.Cloud.Views {
    // ReSharper disable UnusedMember.Global, RedundantNameQualifier, InconsistentNaming
    // ReSharper disable RedundantUsingDirective, RedundantBaseQualifier
    // ReSharper disable PartialTypeWithSinglePart, PartialMethodWithSinglePart, RedundantNameQualifier

    /// <remarks/>
    public class VCloudExtension : SchemaConvertable {
        #region Private members
        /// <summary>
        /// Starts as true, so a view made with the parameterless constructor is written as required
        /// unless changed; PopulateFromSchemaObject always overwrites it.
        /// </summary>
        private bool _required = true;
        private XmlAttributeCollection _anyAttr;
        private System.Xml.XmlElement[] _any;
        #endregion Private members
        #region Constructors
        internal VCloudExtension(EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException if the object is not a VCloudExtensionType.
            EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType)(schemaObjectData));
            this._required = schemaObject.required;
            this._anyAttr = ((XmlAttributeCollection)(schemaObject.AnyAttr));
            // The element array is assigned, not copied, so the view and the schema object refer
            // to the same array, and changes through either are seen by both.
            this._any = schemaObject.Any;
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public bool Required {
            get {
                return this._required;
            }
            set {
                this._required = value;
            }
        }
        /// <remarks/>
        public XmlAttributeCollection AnyAttr {
            get {
                return this._anyAttr;
            }
            set {
                this._anyAttr = value;
            }
        }
        /// <remarks/>
        public System.Xml.XmlElement[] Any {
            get {
                return this._any;
            }
            set {
                this._any = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            // Any is passed on as the same array instance, while AnyAttr goes through a cast to
            // the schema's attribute array type.
            return new EvteTo.VimAutomation.Cloud.Schema.VCloudExtensionType() {
                required = this.Required, AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr)), Any = this.Any
            };
        }
        #endregion Getters and Setters
        #region Public Standard Constructors
        /// <remarks/>
        public VCloudExtension() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
}

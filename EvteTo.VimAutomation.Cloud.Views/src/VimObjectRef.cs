/*
 * Points at one object on a VIM server through three values: a reference to the server, a managed
 * object reference string and the object's type name. It derives directly from SchemaConvertable,
 * so it has no href, links or extensions of its own. PopulateFromSchemaObject copies the strings
 * and turns the server reference into a Reference view, and GetSchemaObject reverses this.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    // ReSharper disable UnusedMember.Global, RedundantNameQualifier, InconsistentNaming
    // ReSharper disable RedundantUsingDirective, RedundantBaseQualifier
    // ReSharper disable PartialTypeWithSinglePart, PartialMethodWithSinglePart, RedundantNameQualifier

    /// <remarks/>
    public class VimObjectRef : SchemaConvertable {
        #region Private members
        /// <summary>
        /// Filled with a Reference view bound to the same client when the object is populated.
        /// </summary>
        private Reference _vimServerRef;
        private string _moRef;
        private string _vimObjectType;
        #endregion Private members
        #region Constructors
        internal VimObjectRef(EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        #endregion Constructors
        #region Internal methods
        /// <exclude/>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException if the object is not a VimObjectRefType.
            EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType schemaObject = ((EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType)(schemaObjectData));
            this._vimServerRef = SchemaConvertable.ConvertFromSchemaObject<EvteTo.VimAutomation.Cloud.Views.Reference>(schemaObject.VimServerRef, client);
            // Both strings are copied as they are, nulls included, so a reload replaces any
            // earlier values.
            this._moRef = schemaObject.MoRef;
            this._vimObjectType = schemaObject.VimObjectType;
            // Runs after all three fields are set.
            this.AfterUpdateFromServer();
        }
        #endregion Internal methods
        #region Protected methods
        #endregion Protected methods
        #region Public methods
        #region Getters and Setters
        /// <remarks/>
        public Reference VimServerRef {
            get {
                return this._vimServerRef;
            }
            set {
                this._vimServerRef = value;
            }
        }
        /// <remarks/>
        public string MoRef {
            get {
                return this._moRef;
            }
            set {
                this._moRef = value;
            }
        }
        /// <remarks/>
        public string VimObjectType {
            get {
                return this._vimObjectType;
            }
            set {
                this._vimObjectType = value;
            }
        }
        /// <summary>
        /// Gets the corresponding schema object.
        /// </summary>
        /// <returns>The corresponding schema object.</returns>
        internal override object GetSchemaObject() {
            EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.VimObjectRefType();
            // Only the server reference is checked for null; the two strings are written even when
            // null.
            if ((this.VimServerRef != null)) {
                schemaObject.VimServerRef = ((EvteTo.VimAutomation.Cloud.Schema.ReferenceType)(this.VimServerRef.GetSchemaObject()));
            }
            schemaObject.MoRef = this.MoRef;
            schemaObject.VimObjectType = this.VimObjectType;
            return schemaObject;
        }
        #endregion Getters and Setters
        #region Public Standard Constructors
        /// <remarks/>
        public VimObjectRef() {
        }
        #endregion Public Standard Consructors
        #region To string
        #endregion To string
        #endregion Public methods
    }
}

/*
 * Holds the request parameters for importing a VM as a new vApp and converts them in both
 * directions between the view object and the ImportVmAsVAppParamsType schema class. The internal
 * constructor takes a schema object from the client and passes it through
 * PopulateFromSchemaObject. That method lets the base class fill the inherited vApp creation
 * fields before it copies the import-specific ones. GetSchemaObject goes the other way and builds
 * a fresh schema object from the inherited and own properties. The public parameterless
 * constructor leaves every field at its default, so callers set the properties themselves before
 * conversion.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class ImportVmAsVAppParams : VAppCreationParams {
        private bool _sourceMove;

        private string _vmName;

        private string _vAppScopedLocalId;

        private string _computerName;

        private string _vmMoRef;

        private Reference _vdc;

        internal ImportVmAsVAppParams(ImportVmAsVAppParamsType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// Calls the base first so the inherited fields are filled, then casts; a schema object of
        /// any other type throws InvalidCastException at the cast. sourceMove is a plain bool on
        /// the schema type, so it is copied as is and an omitted value cannot be told apart from
        /// false. The Vdc reference is converted through SchemaConvertable with the same client,
        /// and AfterUpdateFromServer runs only after every field is set.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            ImportVmAsVAppParamsType schemaObject = (ImportVmAsVAppParamsType)schemaObjectData;
            _sourceMove = schemaObject.sourceMove;
            _vmName = schemaObject.VmName;
            _vAppScopedLocalId = schemaObject.VAppScopedLocalId;
            _computerName = schemaObject.ComputerName;
            _vmMoRef = schemaObject.VmMoRef;
            _vdc = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Vdc, client);
            AfterUpdateFromServer();
        }

        public ImportVmAsVAppParams() {
        }

        public bool SourceMove {
            get {
                return _sourceMove;
            }
            set {
                _sourceMove = value;
            }
        }

        public string VmName {
            get {
                return _vmName;
            }
            set {
                _vmName = value;
            }
        }

        public string VAppScopedLocalId {
            get {
                return _vAppScopedLocalId;
            }
            set {
                _vAppScopedLocalId = value;
            }
        }

        public string ComputerName {
            get {
                return _computerName;
            }
            set {
                _computerName = value;
            }
        }

        public string VmMoRef {
            get {
                return _vmMoRef;
            }
            set {
                _vmMoRef = value;
            }
        }

        public Reference Vdc {
            get {
                return _vdc;
            }
            set {
                _vdc = value;
            }
        }

        internal override object GetSchemaObject() {
            ImportVmAsVAppParamsType schemaObject = new ImportVmAsVAppParamsType();
            uint i;
            // Each nullable inherited flag maps to a value plus a Specified flag. With PowerOn
            // null, powerOnSpecified is false and powerOn keeps its default, which tells the XML
            // serializer to leave the value out. With PowerOn false, false is sent and marked as
            // specified.
            if (this.PowerOn.HasValue) {
                schemaObject.powerOn = this.PowerOn.Value;
                schemaObject.powerOnSpecified = true;
            } else {
                schemaObject.powerOnSpecified = false;
            }
            schemaObject.sourceMove = this.SourceMove;
            schemaObject.name = this.Name;
            if (this.Deploy.HasValue) {
                schemaObject.deploy = this.Deploy.Value;
                schemaObject.deploySpecified = true;
            } else {
                schemaObject.deploySpecified = false;
            }
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;

            // Each extension is converted through its own GetSchemaObject into a new array of the
            // same length. A null extension array leaves the schema field unset.
            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            schemaObject.Description = this.Description;
            // A null VAppParent or InstantiationParams is skipped rather than converted, so the
            // matching schema field stays null.
            if (this.VAppParent != null) {
                schemaObject.VAppParent = (ReferenceType)this.VAppParent.GetSchemaObject();
            }

            if (this.InstantiationParams != null) {
                schemaObject.InstantiationParams = (InstantiationParamsType)((InstantiationParams)this.InstantiationParams).GetSchemaObject();
            }

            schemaObject.VmName = this.VmName;
            schemaObject.VAppScopedLocalId = this.VAppScopedLocalId;
            schemaObject.ComputerName = this.ComputerName;
            schemaObject.VmMoRef = this.VmMoRef;
            // The string fields above are copied even when null. Only the Vdc reference needs a
            // guard, because it is converted through its own GetSchemaObject.
            if (this.Vdc != null) {
                schemaObject.Vdc = (ReferenceType)this.Vdc.GetSchemaObject();
            }

            return schemaObject;
        }
    }
}

/*
 * Holds the parameters for importing a VM into a vApp that already exists and converts them
 * between the view object and ImportVmIntoExistingVAppParamsType. The internal constructor passes
 * a schema object through PopulateFromSchemaObject. There the VCloudExtensible base fills its part
 * before the VM fields and the target VApp reference are read. GetSchemaObject reverses this,
 * building a new schema object from the attributes, extensions, VM fields and converted VApp
 * reference. It sets no name or description of the request itself; the VM's description travels in
 * VmDescription.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class ImportVmIntoExistingVAppParams : VCloudExtensible {
        private bool _sourceMove;

        private string _vmName;

        private string _vmDescription;

        private string _vAppScopedLocalId;

        private string _computerName;

        private string _vmMoRef;

        private Reference _vApp;

        internal ImportVmIntoExistingVAppParams(ImportVmIntoExistingVAppParamsType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// The cast after the base call throws InvalidCastException for any other schema type. The
        /// VApp reference is converted through SchemaConvertable with the caller's client, and
        /// AfterUpdateFromServer runs once all fields are set.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            ImportVmIntoExistingVAppParamsType schemaObject = (ImportVmIntoExistingVAppParamsType)schemaObjectData;
            _sourceMove = schemaObject.sourceMove;
            _vmName = schemaObject.VmName;
            _vmDescription = schemaObject.VmDescription;
            _vAppScopedLocalId = schemaObject.VAppScopedLocalId;
            _computerName = schemaObject.ComputerName;
            _vmMoRef = schemaObject.VmMoRef;
            _vApp = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.VApp, client);
            AfterUpdateFromServer();
        }

        public ImportVmIntoExistingVAppParams() {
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

        public string VmDescription {
            get {
                return _vmDescription;
            }
            set {
                _vmDescription = value;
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

        public Reference VApp {
            get {
                return _vApp;
            }
            set {
                _vApp = value;
            }
        }

        /// <summary>
        /// sourceMove is always written, and a new object sends false, because the schema field is
        /// a plain bool with no Specified flag to leave it out.
        /// </summary>
        internal override object GetSchemaObject() {
            ImportVmIntoExistingVAppParamsType schemaObject = new ImportVmIntoExistingVAppParamsType();
            schemaObject.sourceMove = this.SourceMove;
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;

            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (uint i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            schemaObject.VmName = this.VmName;
            schemaObject.VmDescription = this.VmDescription;
            schemaObject.VAppScopedLocalId = this.VAppScopedLocalId;
            schemaObject.ComputerName = this.ComputerName;
            schemaObject.VmMoRef = this.VmMoRef;
            // A null VApp leaves the schema field null instead of calling GetSchemaObject on it.
            if (this.VApp != null) {
                schemaObject.VApp = (ReferenceType)this.VApp.GetSchemaObject();
            }

            return schemaObject;
        }
    }
}

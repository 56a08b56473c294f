/*
 * Holds the request parameters for importing a VM as a vApp template and converts them between the
 * view object and ImportVmAsVAppTemplateParamsType. Data from the client enters through the
 * internal constructor, which runs PopulateFromSchemaObject. There the Params base fills its part,
 * then the import fields are copied and the Vdc and Catalog references are converted.
 * GetSchemaObject builds a new schema object from the inherited name, description, attributes and
 * extensions plus this class's own fields. It sets no power-on or deploy flags.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class ImportVmAsVAppTemplateParams : Params {
        private bool _sourceMove;

        private bool _goldMaster;

        private string _vmName;

        private string _vAppScopedLocalId;

        private string _computerName;

        private string _vmMoRef;

        private Reference _vdc;

        private Reference _catalog;

        internal ImportVmAsVAppTemplateParams(ImportVmAsVAppTemplateParamsType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// Both booleans come from plain bool schema fields, so a value the server omitted arrives
        /// as false. Vdc and Catalog are each converted through SchemaConvertable with the same
        /// client before AfterUpdateFromServer is called. The cast throws InvalidCastException if
        /// the schema object is of another type.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            ImportVmAsVAppTemplateParamsType schemaObject = (ImportVmAsVAppTemplateParamsType)schemaObjectData;
            _sourceMove = schemaObject.sourceMove;
            _goldMaster = schemaObject.goldMaster;
            _vmName = schemaObject.VmName;
            _vAppScopedLocalId = schemaObject.VAppScopedLocalId;
            _computerName = schemaObject.ComputerName;
            _vmMoRef = schemaObject.VmMoRef;
            _vdc = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Vdc, client);
            _catalog = SchemaConvertable.ConvertFromSchemaObject<Reference>(schemaObject.Catalog, client);
            AfterUpdateFromServer();
        }

        public ImportVmAsVAppTemplateParams() {
        }

        public bool SourceMove {
            get {
                return _sourceMove;
            }
            set {
                _sourceMove = value;
            }
        }

        public bool GoldMaster {
            get {
                return _goldMaster;
            }
            set {
                _goldMaster = value;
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

        public Reference Catalog {
            get {
                return _catalog;
            }
            set {
                _catalog = value;
            }
        }

        /// <summary>
        /// Every scalar field is copied even when null. Only the extension array and the
        /// reference-typed Vdc and Catalog are guarded, since each of them needs its own
        /// GetSchemaObject call.
        /// </summary>
        internal override object GetSchemaObject() {
            ImportVmAsVAppTemplateParamsType schemaObject = new ImportVmAsVAppTemplateParamsType();
            schemaObject.sourceMove = this.SourceMove;
            schemaObject.name = this.Name;
            schemaObject.goldMaster = this.GoldMaster;
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;

            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                // With two extensions, for example, schema slots 0 and 1 receive the converted
                // VCloudExtensionType of each element in order. Each element is first cast to
                // VCloudExtension, so an element of another type throws.
                for (uint i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            schemaObject.Description = this.Description;
            schemaObject.VmName = this.VmName;
            schemaObject.VAppScopedLocalId = this.VAppScopedLocalId;
            schemaObject.ComputerName = this.ComputerName;
            schemaObject.VmMoRef = this.VmMoRef;
            if (this.Vdc != null) {
                schemaObject.Vdc = (ReferenceType)this.Vdc.GetSchemaObject();
            }

            // A null Catalog leaves the schema field null; a set one is converted and cast to
            // ReferenceType.
            if (this.Catalog != null) {
                schemaObject.Catalog = (ReferenceType)this.Catalog.GetSchemaObject();
            }

            return schemaObject;
        }
    }
}

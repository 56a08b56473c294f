/*
 * Holds the parameters for creating a vApp from an OVF package, adding a transfer format and an
 * optional EULA acceptance flag to the inherited vApp creation fields. PopulateFromSchemaObject
 * lets the base fill the inherited fields, then reads the two own fields from
 * InstantiateOvfParamsType. GetSchemaObject builds a new schema object from the inherited and own
 * properties. It turns each nullable flag into a value and a Specified flag.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class InstantiateOvfParams : VAppCreationParams {
        private string _transferFormat;

        private bool? _allEULAsAccepted;

        internal InstantiateOvfParams(InstantiateOvfParamsType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            InstantiateOvfParamsType schemaObject = (InstantiateOvfParamsType)schemaObjectData;
            _transferFormat = schemaObject.transferFormat;
            // The EULA flag is read only when the schema marks it as specified. An absent value
            // leaves the field as it was, which is null on a freshly constructed object, rather
            // than turning it into false.
            if (schemaObject.AllEULAsAcceptedSpecified) {
                _allEULAsAccepted = schemaObject.AllEULAsAccepted;
            }
            AfterUpdateFromServer();
        }

        public InstantiateOvfParams() {
        }

        public string TransferFormat {
            get {
                return _transferFormat;
            }
            set {
                _transferFormat = value;
            }
        }

        public bool? AllEULAsAccepted {
            get {
                return _allEULAsAccepted;
            }
            set {
                _allEULAsAccepted = value;
            }
        }

        internal override object GetSchemaObject() {
            InstantiateOvfParamsType schemaObject = new InstantiateOvfParamsType();
            uint i;
            if (this.PowerOn.HasValue) {
                schemaObject.powerOn = this.PowerOn.Value;
                schemaObject.powerOnSpecified = true;
            } else {
                schemaObject.powerOnSpecified = false;
            }
            schemaObject.name = this.Name;
            if (this.Deploy.HasValue) {
                schemaObject.deploy = this.Deploy.Value;
                schemaObject.deploySpecified = true;
            } else {
                schemaObject.deploySpecified = false;
            }
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
            // The transfer format string is copied as is, null included, with no check of its
            // value.
            schemaObject.transferFormat = this.TransferFormat;
            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            schemaObject.Description = this.Description;
            if (this.VAppParent != null) {
                schemaObject.VAppParent = (ReferenceType)this.VAppParent.GetSchemaObject();
            }

            if (this.InstantiationParams != null) {
                schemaObject.InstantiationParams = (InstantiationParamsType)((InstantiationParams)this.InstantiationParams).GetSchemaObject();
            }

            // With AllEULAsAccepted true, the schema gets AllEULAsAccepted true and its Specified
            // flag true. With null, the flag is false and the value stays at its default, so
            // nothing is sent.
            if (this.AllEULAsAccepted.HasValue) {
                schemaObject.AllEULAsAccepted = this.AllEULAsAccepted.Value;
                schemaObject.AllEULAsAcceptedSpecified = true;
            } else {
                schemaObject.AllEULAsAcceptedSpecified = false;
            }

            return schemaObject;
        }
    }
}

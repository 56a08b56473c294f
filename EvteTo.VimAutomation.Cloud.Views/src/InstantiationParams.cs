/*
 * Holds the instantiation parameters of a vApp, a list of OVF envelope sections plus the inherited
 * attributes and extensions. It converts them between the view object and InstantiationParamsType.
 * PopulateFromSchemaObject turns each schema item into an OvfEnvelopeSection through
 * SchemaConvertable. GetSchemaObject turns each section back into a Section_Type through the
 * section's own GetSchemaObject.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class InstantiationParams : VCloudExtensible {
        private OvfEnvelopeSection[] _section;

        internal InstantiationParams(InstantiationParamsType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            InstantiationParamsType schemaObject = (InstantiationParamsType)schemaObjectData;
            // With three schema items, a new three-element array is filled at indexes 0 to 2 in
            // order. A null Items array leaves the field unchanged, which on a new object means
            // null.
            if (schemaObject.Items != null) {
                _section = new OvfEnvelopeSection[schemaObject.Items.Length];
                for (uint i = 0; i < schemaObject.Items.Length; i++) {
                    _section[i] = SchemaConvertable.ConvertFromSchemaObject<OvfEnvelopeSection>(schemaObject.Items[i], client);
                }
            }
            AfterUpdateFromServer();
        }

        public InstantiationParams() {
        }

        public OvfEnvelopeSection[] Section {
            get {
                return _section;
            }
            set {
                _section = value;
            }
        }

        internal override object GetSchemaObject() {
            InstantiationParamsType schemaObject = new InstantiationParamsType();
            uint i;
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            // Each converted section is cast to Section_Type, so a section whose schema object is
            // of another type throws InvalidCastException. A null Section leaves Items null.
            if (this.Section != null) {
                schemaObject.Items = new Section_Type[this.Section.Length];
                for (i = 0; i < (uint)this.Section.Length; i++) {
                    schemaObject.Items[i] = (Section_Type)((OvfEnvelopeSection)this.Section[i]).GetSchemaObject();
                }
            }

            return schemaObject;
        }
    }
}

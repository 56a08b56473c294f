/*
 * Holds a list of IpRange objects with the inherited attributes and extensions, and converts the
 * whole list between the view object and IpRangesType. PopulateFromSchemaObject builds each
 * IpRange from its schema element through SchemaConvertable. GetSchemaObject calls each range's
 * own GetSchemaObject, so every range and its own extensions are converted in one pass.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class IpRanges : VCloudExtensible {
        private IpRange[] _ipRange;

        internal IpRanges(IpRangesType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            IpRangesType schemaObject = (IpRangesType)schemaObjectData;
            // A null range array leaves the field unchanged. For two schema ranges, a new
            // two-element array receives the converted ranges at indexes 0 and 1.
            if (schemaObject.IpRange != null) {
                _ipRange = new IpRange[schemaObject.IpRange.Length];
                for (uint i = 0; i < schemaObject.IpRange.Length; i++) {
                    _ipRange[i] = SchemaConvertable.ConvertFromSchemaObject<IpRange>(schemaObject.IpRange[i], client);
                }
            }
            AfterUpdateFromServer();
        }

        public IpRanges() {
        }

        public IpRange[] IpRange {
            get {
                return _ipRange;
            }
            set {
                _ipRange = value;
            }
        }

        internal override object GetSchemaObject() {
            IpRangesType schemaObject = new IpRangesType();
            uint i;
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            // The cast to uint makes the bound match the uint index. An empty array yields an
            // empty schema array, while a null one leaves the schema field null.
            if (this.IpRange != null) {
                schemaObject.IpRange = new IpRangeType[this.IpRange.Length];
                for (i = 0; i < (uint)this.IpRange.Length; i++) {
                    schemaObject.IpRange[i] = (IpRangeType)((IpRange)this.IpRange[i]).GetSchemaObject();
                }
            }

            return schemaObject;
        }
    }
}

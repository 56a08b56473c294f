/*
 * Describes one IP range as a start and an end address string, with the inherited attributes and
 * extensions, and converts it to and from IpRangeType. PopulateFromSchemaObject copies both
 * addresses after the base has run. GetSchemaObject builds a new schema object, converting the
 * extensions one by one and copying the addresses.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class IpRange : VCloudExtensible {
        private string _startAddress;

        private string _endAddress;

        internal IpRange(IpRangeType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            IpRangeType schemaObject = (IpRangeType)schemaObjectData;
            // Both addresses are kept as strings and copied without parsing and without checking
            // that the start comes before the end.
            _startAddress = schemaObject.StartAddress;
            _endAddress = schemaObject.EndAddress;
            AfterUpdateFromServer();
        }

        public IpRange() {
        }

        public string StartAddress {
            get {
                return _startAddress;
            }
            set {
                _startAddress = value;
            }
        }

        public string EndAddress {
            get {
                return _endAddress;
            }
            set {
                _endAddress = value;
            }
        }

        internal override object GetSchemaObject() {
            IpRangeType schemaObject = new IpRangeType();
            // The loop index is a uint; comparing it with the int Length widens both to long, so
            // the comparison works for every array length.
            uint i;
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            schemaObject.StartAddress = this.StartAddress;
            schemaObject.EndAddress = this.EndAddress;
            return schemaObject;
        }
    }
}

/*
 * Wraps a list of IP address strings with the inherited attributes and extensions, and moves it
 * between the view object and IpAddressesType. PopulateFromSchemaObject copies the array after the
 * base has run. GetSchemaObject writes it back into a new schema object after converting the
 * extensions.
 */
using System.Xml;
using EvteTo.VimAutomation.Cloud.Schema;
using System.Xml.Serialization;
using EvteTo.VimAutomation.Cloud;

namespace EvteTo.VimAutomation.Cloud.Views {
    public class IpAddresses : VCloudExtensible {
        private string[] _ipAddress;

        internal IpAddresses(IpAddressesType schemaObject, CloudClient client) :
                base(schemaObject, client) {
            PopulateFromSchemaObject(schemaObject, client);
        }


        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            IpAddressesType schemaObject = (IpAddressesType)schemaObjectData;
            // The array reference is shared, not copied. Changing an element through IpAddress
            // also changes the schema object's array, and the same holds for the array handed out
            // by GetSchemaObject.
            _ipAddress = schemaObject.IpAddress;
            AfterUpdateFromServer();
        }

        public IpAddresses() {
        }

        public string[] IpAddress {
            get {
                return _ipAddress;
            }
            set {
                _ipAddress = value;
            }
        }

        internal override object GetSchemaObject() {
            IpAddressesType schemaObject = new IpAddressesType();
            uint i;
            schemaObject.AnyAttr = (XmlAttribute[])this.AnyAttr;
            if (this.VCloudExtension != null) {
                schemaObject.VCloudExtension = new VCloudExtensionType[this.VCloudExtension.Length];
                for (i = 0; i < this.VCloudExtension.Length; i++) {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)((VCloudExtension)this.VCloudExtension[i]).GetSchemaObject();
                }
            }

            schemaObject.IpAddress = this.IpAddress;
            return schemaObject;
        }
    }
}

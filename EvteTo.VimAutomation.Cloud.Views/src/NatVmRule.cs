/*
 * Represents a NAT rule that forwards an external IP address and port to a port on one NIC of a
 * VM, with a protocol; the VM is named by its vApp-scoped ID and the NIC by its NIC ID. When the
 * internal constructor calls PopulateFromSchemaObject, the six values are copied in from a
 * NatVmRuleType. GetSchemaObject copies them out into a new NatVmRuleType, together with the
 * any-attributes and extensions managed by VCloudExtensible. The properties in between are
 * unchecked getters and setters.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
    using System.Xml.Serialization;

    using EvteTo.VimAutomation.Cloud.Schema;

    //
    // Summary:
    //     Specifies translation of external IP addresses to internal IP addresses.
    //     Specifies an external IP address and port, a virtual machine identified by
    //     its vApp scoped ID and NIC ID, an internal port and a protocol.
    //
    public class NatVmRule : VCloudExtensible
    {
        private string _externalIpAddress;
        private int _externalPort;
        /// <summary>
        /// Together with _vmNicId this names the target NIC; the ID string is stored as given and
        /// is never resolved to a VM object here.
        /// </summary>
        private string _vAppScopedVmId;
        private int _vmNicId;
        /// <summary>
        /// The ports and the NIC ID are ints without range checks; a freshly constructed rule sends
        /// 0 for each one unless it is set.
        /// </summary>
        private int _internalPort;
        private string _protocol;

        internal NatVmRule(NatVmRuleType schemaObject,
            CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base fields are loaded before the cast; a schema object of the wrong type then
            // throws InvalidCastException at the cast.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            NatVmRuleType schemaObject =
                (NatVmRuleType)schemaObjectData;

            _externalIpAddress = schemaObject.ExternalIpAddress;
            _externalPort = schemaObject.ExternalPort;
            _vAppScopedVmId = schemaObject.VAppScopedVmId;
            _vmNicId = schemaObject.VmNicId;
            _internalPort = schemaObject.InternalPort;
            _protocol = schemaObject.Protocol;

            // Called last, so it runs against the fully loaded field values.
            AfterUpdateFromServer();
        }

        public NatVmRule()
            : base()
        {
        }

        public string ExternalIpAddress
        {
            get
            {
                return _externalIpAddress;
            }

            set
            {
                _externalIpAddress = value;
            }
        }

        public int ExternalPort
        {
            get
            {
                return _externalPort;
            }

            set
            {
                _externalPort = value;
            }
        }

        public string VAppScopedVmId
        {
            get
            {
                return _vAppScopedVmId;
            }

            set
            {
                _vAppScopedVmId = value;
            }
        }

        public int VmNicId
        {
            get
            {
                return _vmNicId;
            }

            set
            {
                _vmNicId = value;
            }
        }

        public int InternalPort
        {
            get
            {
                return _internalPort;
            }

            set
            {
                _internalPort = value;
            }
        }

        public string Protocol
        {
            get
            {
                return _protocol;
            }

            set
            {
                _protocol = value;
            }
        }

        internal override object GetSchemaObject()
        {
            NatVmRuleType schemaObject = new NatVmRuleType();
            schemaObject.AnyAttr = AnyAttr;
            // A null extension array stays null in the output; otherwise each extension is
            // converted in index order into a new array.
            if (VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }


            schemaObject.ExternalIpAddress = ExternalIpAddress;
            schemaObject.ExternalPort = ExternalPort;
            schemaObject.VAppScopedVmId = VAppScopedVmId;
            schemaObject.VmNicId = VmNicId;
            schemaObject.InternalPort = InternalPort;
            schemaObject.Protocol = Protocol;

            return schemaObject;
        }
    }
}

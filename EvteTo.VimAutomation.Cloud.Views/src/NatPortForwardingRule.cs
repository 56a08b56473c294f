/*
 * Holds a port-forwarding NAT rule: an external IP address and port, an internal IP address and
 * port, and a protocol. The internal constructor loads these five values from a
 * NatPortForwardingRuleType via PopulateFromSchemaObject, and the properties let a caller edit
 * them freely. GetSchemaObject copies them into a new NatPortForwardingRuleType for sending back,
 * together with the base class's any-attributes and extensions. Nothing links the view to the
 * schema object it was loaded from, so edits appear only in the object that GetSchemaObject
 * returns.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
    using System.Xml.Serialization;

    using EvteTo.VimAutomation.Cloud.Schema;

    //
    // Summary:
    //     Specifies port address translation of external IP addresses. Specifies a
    //     protocol, an external IP address and port, and an internal IP address and
    //     port for port forwarding from external IP addresses to internal IP addresses.
    //
    public class NatPortForwardingRule : VCloudExtensible
    {
        private string _externalIpAddress;
        /// <summary>
        /// Ports are plain ints with no range check; a value outside 0 to 65535, or the 0 left by
        /// the public constructor, is passed through as is.
        /// </summary>
        private int _externalPort;
        private string _internalIpAddress;
        private int _internalPort;
        /// <summary>
        /// Free-form string; no set of allowed protocol names is enforced here.
        /// </summary>
        private string _protocol;

        internal NatPortForwardingRule(NatPortForwardingRuleType schemaObject,
            CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // Base state is loaded before the rule's own fields; any type other than
            // NatPortForwardingRuleType fails at the cast below with InvalidCastException.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            NatPortForwardingRuleType schemaObject =
                (NatPortForwardingRuleType)schemaObjectData;

            _externalIpAddress = schemaObject.ExternalIpAddress;
            _externalPort = schemaObject.ExternalPort;
            _internalIpAddress = schemaObject.InternalIpAddress;
            _internalPort = schemaObject.InternalPort;
            _protocol = schemaObject.Protocol;

            AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates an empty rule for building one client-side: the string fields start null and the
        /// ports start at 0 until they are set.
        /// </summary>
        public NatPortForwardingRule()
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

        public string InternalIpAddress
        {
            get
            {
                return _internalIpAddress;
            }

            set
            {
                _internalIpAddress = value;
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
            NatPortForwardingRuleType schemaObject = new NatPortForwardingRuleType();
            schemaObject.AnyAttr = AnyAttr;
            // Extensions are rebuilt one by one into a new array of the same length, so the schema
            // object does not share the view's array.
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
            schemaObject.InternalIpAddress = InternalIpAddress;
            schemaObject.InternalPort = InternalPort;
            schemaObject.Protocol = Protocol;

            return schemaObject;
        }
    }
}

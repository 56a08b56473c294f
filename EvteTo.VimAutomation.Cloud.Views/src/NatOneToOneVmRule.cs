/*
 * Wraps a one-to-one NAT rule as an editable view and converts it back to its schema type. The
 * internal constructor loads the mapping mode, external IP address, vApp-scoped VM ID and NIC ID
 * from a NatOneToOneVmRuleType through PopulateFromSchemaObject. Callers then change these values
 * through plain properties that check nothing. GetSchemaObject builds a fresh
 * NatOneToOneVmRuleType from the current values, along with the any-attributes and extensions held
 * by the base class.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
    using System.Xml.Serialization;

    using EvteTo.VimAutomation.Cloud.Schema;

    //
    // Summary:
    //     Specifies one-to-one direct translation of external IP addresses to internal
    //     IP addresses. Specifies an external IP address and a virtual machine
    //     identified by its vApp scoped ID and NIC ID, together with a mapping mode.
    //
    public class NatOneToOneVmRule : VCloudExtensible
    {
        /// <summary>
        /// Held as a plain string with no checking or normalizing, so whatever the server or a
        /// caller supplies is written back unchanged.
        /// </summary>
        private string _mappingMode;
        private string _externalIpAddress;
        private string _vAppScopedVmId;
        /// <summary>
        /// An int with no Specified flag: a rule made with the public constructor and never
        /// assigned carries 0 into GetSchemaObject.
        /// </summary>
        private int _vmNicId;

        internal NatOneToOneVmRule(NatOneToOneVmRuleType schemaObject,
            CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base class loads its own share of the state first, then the fields below are
            // filled from the same object; passing any other schema type throws
            // InvalidCastException at the cast.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            NatOneToOneVmRuleType schemaObject =
                (NatOneToOneVmRuleType)schemaObjectData;

            _mappingMode = schemaObject.MappingMode;
            _externalIpAddress = schemaObject.ExternalIpAddress;
            _vAppScopedVmId = schemaObject.VAppScopedVmId;
            _vmNicId = schemaObject.VmNicId;

            // Runs only after every field has been copied, so anything it reads sees the values
            // just loaded.
            AfterUpdateFromServer();
        }

        public NatOneToOneVmRule()
            : base()
        {
        }

        public string MappingMode
        {
            get
            {
                return _mappingMode;
            }

            set
            {
                _mappingMode = value;
            }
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

        internal override object GetSchemaObject()
        {
            NatOneToOneVmRuleType schemaObject = new NatOneToOneVmRuleType();
            // Each extension is converted by its own GetSchemaObject into a new array; a null
            // extension array leaves the schema object's field null rather than empty.
            schemaObject.AnyAttr = AnyAttr;
            if (VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }


            schemaObject.MappingMode = MappingMode;
            schemaObject.ExternalIpAddress = ExternalIpAddress;
            schemaObject.VAppScopedVmId = VAppScopedVmId;
            schemaObject.VmNicId = VmNicId;

            return schemaObject;
        }
    }
}

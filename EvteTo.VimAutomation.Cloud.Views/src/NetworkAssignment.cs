/*
 * Pairs an inner network name with a container network name and converts both to and from
 * NetworkAssignmentType. Unlike the NAT views, its schema type exposes these values as lowercase
 * members, which PopulateFromSchemaObject reads and GetSchemaObject writes. GetSchemaObject sets
 * the names before the any-attributes and extensions; the order has no effect because each
 * assignment targets a separate member.
 */
namespace EvteTo.VimAutomation.Cloud.Views
{
    using System.Xml.Serialization;

    using EvteTo.VimAutomation.Cloud.Schema;

    //
    // Summary:
    //     Assignment of an inner network to a container network.
    //
    public class NetworkAssignment : VCloudExtensible
    {
        /// <summary>
        /// Both names are kept as plain strings; nothing here checks that they refer to existing
        /// networks.
        /// </summary>
        private string _innerNetwork;
        private string _containerNetwork;
        
        internal NetworkAssignment(NetworkAssignmentType schemaObject,
            CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // Base fields are loaded first; the cast below throws InvalidCastException for any
            // other schema type.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            NetworkAssignmentType schemaObject =
                (NetworkAssignmentType)schemaObjectData;

            _innerNetwork = schemaObject.innerNetwork;
            _containerNetwork = schemaObject.containerNetwork;
            AfterUpdateFromServer();
        }

        public NetworkAssignment()
            : base()
        {
        }

        public string InnerNetwork
        {
            get
            {
                return _innerNetwork;
            }

            set
            {
                _innerNetwork = value;
            }
        }

        public string ContainerNetwork
        {
            get
            {
                return _containerNetwork;
            }

            set
            {
                _containerNetwork = value;
            }
        }

        internal override object GetSchemaObject()
        {
            NetworkAssignmentType schemaObject = new NetworkAssignmentType();
            schemaObject.innerNetwork = InnerNetwork;
            schemaObject.containerNetwork = ContainerNetwork;
            schemaObject.AnyAttr = AnyAttr;
            // Extensions are converted one by one into a new array, so the schema object holds its
            // own array rather than the view's.
            if (VCloudExtension != null)
            {
                schemaObject.VCloudExtension = new VCloudExtensionType[VCloudExtension.Length];
                for (int i = 0; i < VCloudExtension.Length; i++)
                {
                    schemaObject.VCloudExtension[i] = (VCloudExtensionType)VCloudExtension[i].GetSchemaObject();
                }
            }
            return schemaObject;
        }
    }
}

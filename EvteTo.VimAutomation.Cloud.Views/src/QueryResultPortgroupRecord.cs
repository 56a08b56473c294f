/*
 * Mirrors a QueryResultPortgroupRecordType schema object as a view object and converts in both
 * directions. PopulateFromSchemaObject fills the base members first, copies the string members,
 * and takes isVCEnabled and scopeType only when their Specified flags are set. It then calls
 * AfterUpdateFromServer. GetSchemaObject builds a new schema object, writes each nullable back
 * with a flag, and converts Link element by element.
 */
using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultPortgroupRecord : QueryResultRecord
    {
        
        private string _moref;
        private string _name;
        private string _portgroupType;
        private string _vc;
        private string _vcName;
        private Nullable<bool> _isVCEnabled;
        private string _network;
        private string _networkName;
        /// <summary>
        /// Null when scopeTypeSpecified was false; otherwise the integer as received.
        /// </summary>
        private Nullable<int> _scopeType;


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultPortgroupRecord"/> class from an schema object.
        /// </summary>
        /// <param name="schemaObject">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal QueryResultPortgroupRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultPortgroupRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// Populates instance of <see cref="QueryResultPortgroupRecord"/> from underlying schema object.
        /// </summary>
        /// <param name="schemaObjectData">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException if given any type other than
            // QueryResultPortgroupRecordType.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultPortgroupRecordType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultPortgroupRecordType)schemaObjectData;

            _moref = schemaObject.moref;
            _name = schemaObject.name;
            _portgroupType = schemaObject.portgroupType;
            _vc = schemaObject.vc;
            _vcName = schemaObject.vcName;
            // Example: isVCEnabledSpecified false leaves _isVCEnabled at its earlier value, null
            // on a fresh instance, even if isVCEnabled reads false.
            if (schemaObject.isVCEnabledSpecified)
            {
                _isVCEnabled = schemaObject.isVCEnabled;
            }
            _network = schemaObject.network;
            _networkName = schemaObject.networkName;
            if (schemaObject.scopeTypeSpecified)
            {
                _scopeType = schemaObject.scopeType;
            }

            // Runs only after every field here and in the base has been set.
            AfterUpdateFromServer();
        }


        /// <summary>
        /// Class Constructor.
        /// </summary>
        public QueryResultPortgroupRecord()
        {
        }


        public string Moref
        {
            get { return _moref; }
            set { _moref = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        public string PortgroupType
        {
            get { return _portgroupType; }
            set { _portgroupType = value; }
        }
        
        public string Vc
        {
            get { return _vc; }
            set { _vc = value; }
        }
        
        public string VcName
        {
            get { return _vcName; }
            set { _vcName = value; }
        }

        public Nullable<bool> IsVCEnabled
        {
            get { return _isVCEnabled; }
            set { _isVCEnabled = value; }
        }
        
        public string Network
        {
            get { return _network; }
            set { _network = value; }
        }
        
        public string NetworkName
        {
            get { return _networkName; }
            set { _networkName = value; }
        }

        /// <summary>
        /// Null means absent or unset; any other value is written back with scopeTypeSpecified =
        /// true.
        /// </summary>
        public Nullable<int> ScopeType
        {
            get { return _scopeType; }
            set { _scopeType = value; }
        }


        // see base class documentation
        internal override object GetSchemaObject()
        {
            // Built fresh on each call, so the returned object and this view share no state
            // afterwards.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultPortgroupRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultPortgroupRecordType();

            // variables used repeatedly in this method
            int index;

            schemaObject.moref = Moref;
            schemaObject.vcName = VcName;
            schemaObject.portgroupType = PortgroupType;
            schemaObject.type = Type;
            schemaObject.AnyAttr = (XmlAttribute[])AnyAttr;
            schemaObject.network = Network;
            schemaObject.id = Id;
            // Example: ScopeType = 2 writes 2 with the flag true, while null only sets the flag to
            // false.
            if (ScopeType != null)
            {
                schemaObject.scopeType = ScopeType.Value;
                schemaObject.scopeTypeSpecified = true;
            }
            else
            {
                schemaObject.scopeTypeSpecified = false;
            }
            schemaObject.name = Name;
            schemaObject.vc = Vc;
            schemaObject.networkName = NetworkName;
            schemaObject.href = Href;
            if (IsVCEnabled != null)
            {
                schemaObject.isVCEnabled = IsVCEnabled.Value;
                schemaObject.isVCEnabledSpecified = true;
            }
            else
            {
                schemaObject.isVCEnabledSpecified = false;
            }

            // iterating Link array
            if (Link != null)
            {
                // Sized from Link; a null Link leaves schemaObject.Link unassigned.
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[Link.Length];
                for (index = 0; index < Link.Length; index++)
                {
                    schemaObject.Link[index] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[index].GetSchemaObject();
                }
            }

            // Returned as object for the base signature.
            return schemaObject;
        }

    }
}

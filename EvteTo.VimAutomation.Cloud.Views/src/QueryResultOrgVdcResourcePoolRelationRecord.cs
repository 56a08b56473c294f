using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// View of a query row that relates an organization data center to a resource pool; it holds
    /// only strings, so every field round-trips unconditionally, including nulls.
    /// </summary>
    public class QueryResultOrgVdcResourcePoolRelationRecord : QueryResultRecord
    {
        
        private string _vdc;
        private string _vc;
        private string _resourcePoolMoref;


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultOrgVdcResourcePoolRelationRecord"/> class from an schema object.
        /// </summary>
        /// <param name="schemaObject">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal QueryResultOrgVdcResourcePoolRelationRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcResourcePoolRelationRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // The base constructor has already run, so the base fields are set before this
            // override copies the fields of this type.
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// Populates instance of <see cref="QueryResultOrgVdcResourcePoolRelationRecord"/> from underlying schema object.
        /// </summary>
        /// <param name="schemaObjectData">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcResourcePoolRelationRecordType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcResourcePoolRelationRecordType)schemaObjectData;

            // No Specified checks apply here: a missing value in the record always becomes null.
            _vdc = schemaObject.vdc;
            _vc = schemaObject.vc;
            _resourcePoolMoref = schemaObject.resourcePoolMoref;

            // Runs only after all fields are assigned, so any follow-up logic sees a consistent
            // state.
            AfterUpdateFromServer();
        }


        /// <summary>
        /// Class Constructor.
        /// </summary>
        public QueryResultOrgVdcResourcePoolRelationRecord()
        {
        }


        public string Vdc
        {
            get { return _vdc; }
            set { _vdc = value; }
        }
        
        public string Vc
        {
            get { return _vc; }
            set { _vc = value; }
        }
        
        public string ResourcePoolMoref
        {
            get { return _resourcePoolMoref; }
            set { _resourcePoolMoref = value; }
        }


        // see base class documentation
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcResourcePoolRelationRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcResourcePoolRelationRecordType();

            // variables used repeatedly in this method
            int index;

            schemaObject.id = Id;
            schemaObject.vdc = Vdc;
            schemaObject.resourcePoolMoref = ResourcePoolMoref;
            schemaObject.vc = Vc;
            schemaObject.type = Type;
            schemaObject.href = Href;
            // The cast throws if AnyAttr holds anything but an XmlAttribute array or null.
            schemaObject.AnyAttr = (XmlAttribute[])AnyAttr;

            // iterating Link array
            if (Link != null)
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[Link.Length];
                for (index = 0; index < Link.Length; index++)
                {
                    schemaObject.Link[index] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[index].GetSchemaObject();
                }
            }

            return schemaObject;
        }

    }
}

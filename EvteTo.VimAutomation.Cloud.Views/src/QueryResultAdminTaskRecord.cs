using System;
using System.Xml;
using schema = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// AdminTask Query Result  record. 
    /// <para /> 
    /// This is a SYSTEM administrator specific build of vCloud API Class &quot;AdminTaskQueryResultRecord&quot;,
    /// which represents information about a given AdminTask.
    /// The query results present the following information about AdminTask:
    ///  organization,  organization display name,  adminTask name , adminTask start date , 
    ///  adminTask end date, adminTask current status , owner id , owner display name,
    ///  adminTask id of the involved object, the object type,  the object display name
    ///  and  the server id, which is executing this adminTask
    /// </summary>    
    /// <remarks>
    /// These query results may provide a very convenient way to discover cloud status from a system administrator perspective. 
    /// Such queries are particularly useful when there are a large number of entities in the system. 
    /// You can execute a query using any of the metadata fields that can be specified as sort or filter criteria. 
    /// Typically, the sort and filter fields are those that have corresponding columns within the search results.
    /// </remarks>
    public class QueryResultAdminTaskRecord : QueryResultRecord
    {
        /// <summary>
        /// The server record is handed to the base constructor first and then populated again here,
        /// so the base fields and the fields of this class are both set before the object is
        /// returned.
        /// </summary>
        internal QueryResultAdminTaskRecord(schema.QueryResultAdminTaskRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Overrides the base population so a record can be refreshed from a later server response
        /// as well as built from the first one.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // Base fields such as Id, Href, Type, Link and AnyAttr are filled first, before this
            // class reads its own fields.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            // A direct cast, so passing any other schema type throws InvalidCastException rather
            // than leaving a half-filled record.
            schema.QueryResultAdminTaskRecordType schemaObject = (schema.QueryResultAdminTaskRecordType)schemaObjectData;

            _org = schemaObject.org;
            _orgName = schemaObject.orgName;
            _name = schemaObject.name;
            // The start date is copied only when the server marked it as present. When absent, the
            // field keeps its earlier value, which is null on a new record but may be stale on a
            // refresh.
            if (schemaObject.startDateSpecified)
            {
                _startDate = schemaObject.startDate;
            }
            // Same rule as the start date: an unset end date leaves the previous value untouched
            // instead of clearing it.
            if (schemaObject.endDateSpecified)
            {
                 _endDate = schemaObject.endDate;
            }
            _status = schemaObject.status;
            _owner = schemaObject.owner;
            _ownerName = schemaObject.ownerName;
            _object = schemaObject.@object;
            _objectType = schemaObject.objectType;
            _objectName = schemaObject.objectName;
            _cellName = schemaObject.cellName;
            
            // Called last, so whatever it does sees every field already copied from the server.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Create a new, empty Adminrecord.
        /// This is useful for sending to Query for sorting and filtering.
        /// </summary>
        public QueryResultAdminTaskRecord()
        {
        }

        /// <summary>
        /// The organization name for the entity that this adminTask  is associated with, if any.
        /// </summary>
        public string Org
        {
            get { return _org; }
            set { _org = value; }
        }

        /// <summary>
        /// The organiztion's display name.
        /// </summary>
        public string OrgName
        {
            get { return _orgName; }
            set { _orgName = value; }
        }

        /// <summary>
        /// The system name for the task.
        /// </summary>       
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
      
        /// <summary>
        /// Date that this task was started.
        /// This will not be set if the task is still in process.
        /// </summary>
        public Nullable<DateTime> StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// Date that this task completed.
        /// This will not be set if the task is still in process.
        /// </summary>
        public Nullable<DateTime> EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        /// <summary>
        /// Degree of completion of the task or description of an error condition (if any).
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// User name of the entity that initiated this adminTask.
        /// </summary>
        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        /// <summary>
        /// Full name of the entity that initiated this adminTask
        /// </summary>
        public string OwnerName
        {
            get { return _ownerName; }
            set { _ownerName = value; }
        }

        /// <summary>
        /// URI of the entity on which the task was performed.
        /// </summary>
        public string Object
        {
            get { return _object; }
            set { _object = value; }
        }

        /// <summary>
        /// Type of the entity on which the task was performed.
        /// </summary>
        public string ObjectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }

        /// <summary>
        /// Display name of the entity on which the task was performed.
        /// </summary>
        public string ObjectName
        {
            get { return _objectName; }
            set { _objectName = value; }
        }

        /// <summary>
        /// unique identifier of the cell fulfilling the request.
        /// </summary>
        public string CellName
        {
            get { return _cellName; }
            set { _cellName = value; }
        }                                         

        /// <summary>
        /// Builds the server schema object back from this record, so that a record created with the
        /// empty constructor can be sent as sort or filter criteria.
        /// </summary>
        internal override object GetSchemaObject()
        {
            schema.QueryResultAdminTaskRecordType schemaRecord =
                new schema.QueryResultAdminTaskRecordType();
           
            // A null date maps to startDateSpecified = false, so the serializer leaves the element
            // out instead of writing DateTime's default value.
            if (StartDate != null) 
            {
                schemaRecord.startDate = StartDate.Value;
                schemaRecord.startDateSpecified = true;
            }
            else
            {
                schemaRecord.startDateSpecified = false;
            }

            schemaRecord.ownerName = OwnerName;
            schemaRecord.objectName = ObjectName;
            schemaRecord.status = Status;
            schemaRecord.cellName = CellName;

            // Same pairing for the end date: the Specified flag must follow the nullable, or an
            // unset date would be sent as a real value.
            if (EndDate != null)
            {
                schemaRecord.endDate = EndDate.Value;
                schemaRecord.endDateSpecified = true;
            }
            else
            {
                schemaRecord.endDateSpecified = false;
            }

            schemaRecord.@object = Object;
            schemaRecord.type = Type;
            schemaRecord.org = this.Org;
            schemaRecord.orgName = OrgName;
            // The cast assumes the base AnyAttr holds an XmlAttribute array or null; any other
            // type throws here.
            schemaRecord.AnyAttr = (XmlAttribute[]) AnyAttr;
            schemaRecord.id = Id;
            schemaRecord.name = Name;
            schemaRecord.owner = this.Owner;
            schemaRecord.objectType = ObjectType;
            schemaRecord.href = Href;

            // A null Link leaves the schema Link null. Otherwise each link is converted one by one
            // in the same order, so an empty array stays empty.
            if (this.Link != null)
            {
                schemaRecord.Link = new global::EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaRecord.Link[i] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject());
                }
            }
            return schemaRecord;
        }

        #region Private members ...

        private string _org;
        private string _orgName;
        private string _name;
        private Nullable<DateTime> _startDate;
        private Nullable<DateTime> _endDate;
        private string _status;
        private string _owner;
        private string _ownerName;
        private string _object;
        private string _objectType;
        private string _objectName;
        private string _cellName;
        #endregion
    }
}

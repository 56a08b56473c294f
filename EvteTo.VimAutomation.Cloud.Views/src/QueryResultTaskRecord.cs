/*
 * Represents one task row from a query result: its organization, name, status, owner, target
 * object, and optional start and end times. It converts that row in both directions with
 * QueryResultTaskRecordType. PopulateFromSchemaObject lets the base record copy shared fields,
 * then copies the strings directly and the two dates only when their Specified flags are set, and
 * ends with AfterUpdateFromServer. GetSchemaObject rebuilds a new schema object, turning each
 * nullable date into a value and a flag and adding the inherited Id, Type, Href, AnyAttr and
 * links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultTaskRecord : QueryResultRecord
    {
        internal QueryResultTaskRecord(QueryResultTaskRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // Copies the server data into this view before the constructor returns. The
            // parameterless constructor leaves every field null.
            PopulateFromSchemaObject(schemaObject, client);
        }
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultTaskRecordType obj = (QueryResultTaskRecordType)schemaObjectData;
            this._org = obj.org;
            this._orgName = obj.orgName;
            this._name = obj.name;
            // A date is taken only when its flag is set. A task with a start date but no end date
            // ends with StartDate filled, while EndDate keeps its prior value, which is null on a
            // new object.
            if (obj.startDateSpecified) { this._startDate = obj.startDate; }
            if (obj.endDateSpecified) { this._endDate = obj.endDate; }
            this._status = obj.status;
            this._ownerName = obj.ownerName;
            // The @ prefix lets the schema member use the C# keyword object as its name. It is an
            // ordinary string field.
            this._object = obj.@object;
            this._objectType = obj.objectType;
            this._objectName = obj.objectName;
            // Called only after every field is copied, so it sees the whole task.
            AfterUpdateFromServer();
        }

        public QueryResultTaskRecord() : base()
        {
        }

        private string _org;

        public string Org
        {
            get
            {
                return _org; 
            } 
            set 
            { 
                _org = value; 
            }
        }
        
        private string _orgName;

        public string OrgName
        {
            get
            {
                return _orgName; 
            } 
            set 
            { 
                _orgName = value; 
            }
        }
        
        private string _name;

        public string Name
        {
            get
            {
                return _name; 
            } 
            set 
            { 
                _name = value; 
            }
        }
        
        /// <summary>
        /// Nullable so that a missing start time stays distinct from DateTime's default value.
        /// </summary>
        private DateTime? _startDate;

        public DateTime? StartDate
        {
            get
            {
                return _startDate; 
            } 
            set 
            { 
                _startDate = value; 
            }
        }
        
        /// <summary>
        /// Null when the server did not report an end time.
        /// </summary>
        private DateTime? _endDate;

        public DateTime? EndDate
        {
            get
            {
                return _endDate; 
            } 
            set 
            { 
                _endDate = value; 
            }
        }
        
        private string _status;

        public string Status
        {
            get
            {
                return _status; 
            } 
            set 
            { 
                _status = value; 
            }
        }
        
        private string _ownerName;

        public string OwnerName
        {
            get
            {
                return _ownerName; 
            } 
            set 
            { 
                _ownerName = value; 
            }
        }
        
        /// <summary>
        /// Holds the raw string the schema object carries for the task's target, copied without
        /// interpretation. ObjectType and ObjectName are stored beside it the same way.
        /// </summary>
        private string _object;

        public string Object
        {
            get
            {
                return _object; 
            } 
            set 
            { 
                _object = value; 
            }
        }
        
        private string _objectType;

        public string ObjectType
        {
            get
            {
                return _objectType; 
            } 
            set 
            { 
                _objectType = value; 
            }
        }
        
        private string _objectName;

        public string ObjectName
        {
            get
            {
                return _objectName; 
            } 
            set 
            { 
                _objectName = value; 
            }
        }
        
        // This is used internally to convert the view object into a schema object for the REST API wrapper
        internal override object GetSchemaObject()
        {
            QueryResultTaskRecordType obj = new QueryResultTaskRecordType();
            
            // For example, a StartDate of 10:00 gives startDate 10:00 and startDateSpecified true,
            // while a null StartDate only clears the flag and leaves startDate untouched.
            if (this.StartDate != null) { obj.startDate = StartDate.Value; obj.startDateSpecified = true; } else { obj.startDateSpecified = false; }
            obj.ownerName = this.OwnerName;
            obj.objectName = this.ObjectName;
            obj.status = this.Status;
            // EndDate follows the same rule. Each line writes a separate member, so the order of
            // these assignments does not change the result.
            if (this.EndDate != null) { obj.endDate = EndDate.Value; obj.endDateSpecified = true; } else { obj.endDateSpecified = false; }
            // The escaped name again refers to the schema member called object.
            obj.@object = this.Object;
            obj.type = this.Type;
            obj.org = this.Org;
            obj.orgName = this.OrgName;
            obj.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            obj.id = this.Id;
            obj.name = this.Name;
            obj.href = this.Href;
            obj.objectType = this.ObjectType;
            // Links are converted one by one in index order. With no links, obj.Link is left
            // unset.
            if (this.Link != null)
            {
                obj.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    obj.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }
            return obj;
        }
    }

}

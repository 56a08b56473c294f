/*
 * Carries one row of a blocking task query, nine strings and two optional timestamps, and converts
 * it to and from the matching schema type. PopulateFromSchemaObject lets the base class read the
 * schema object first, copies the eleven fields, and calls AfterUpdateFromServer once all are in
 * place. In the schema object each timestamp travels with a Specified flag. Here that pair
 * collapses into one nullable DateTime, where null means the server gave no value. GetSchemaObject
 * rebuilds a new schema object from the public properties and turns each null back into a false
 * flag.
 */
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultBlockingTaskRecord : QueryResultRecord
    {

        private string _status;

        private string _operationName;

        private string _owner;

        private string _ownerName;

        private string _originatingOrgName;

        private string _originatingOrg;

        /// <summary>
        /// Null until a specified value is read from the server or a caller sets it;
        /// _expirationTime follows the same rule.
        /// </summary>
        private System.Nullable<System.DateTime> _creationDate;

        private System.Nullable<System.DateTime> _expirationTime;

        private string _timeoutAction;

        private string _task;

        private string _jobStatus;

        internal QueryResultBlockingTaskRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultBlockingTaskRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Runs after the base constructor returns, with the same schema object.
            this.PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Any other schema type makes this cast throw InvalidCastException.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultBlockingTaskRecordType sourceSchemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultBlockingTaskRecordType)schemaObjectData;
            this._status = sourceSchemaObject.status;
            this._operationName = sourceSchemaObject.operationName;
            this._owner = sourceSchemaObject.owner;
            this._ownerName = sourceSchemaObject.ownerName;
            this._originatingOrgName = sourceSchemaObject.originatingOrgName;
            this._originatingOrg = sourceSchemaObject.originatingOrg;
            // The date is copied only when its flag is set, which keeps a missing date apart from
            // a real DateTime.MinValue. When the flag is false the field is left as it was, which
            // is null on a new record.
            if (sourceSchemaObject.creationDateSpecified)
            {
                this._creationDate = new System.Nullable<System.DateTime>(sourceSchemaObject.creationDate);
            }
            // Same rule as creationDate: expirationTime counts only when expirationTimeSpecified
            // is true.
            if (sourceSchemaObject.expirationTimeSpecified)
            {
                this._expirationTime = new System.Nullable<System.DateTime>(sourceSchemaObject.expirationTime);
            }
            this._timeoutAction = sourceSchemaObject.timeoutAction;
            this._task = sourceSchemaObject.task;
            this._jobStatus = sourceSchemaObject.jobStatus;
            // Runs after every field, including both dates, has been copied.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Gives an empty record: all strings and both dates stay null until set.
        /// </summary>
        public QueryResultBlockingTaskRecord()
            : base()
        {
        }

        public string Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public string OperationName
        {
            get
            {
                return this._operationName;
            }
            set
            {
                this._operationName = value;
            }
        }

        public string Owner
        {
            get
            {
                return this._owner;
            }
            set
            {
                this._owner = value;
            }
        }

        public string OwnerName
        {
            get
            {
                return this._ownerName;
            }
            set
            {
                this._ownerName = value;
            }
        }

        public string OriginatingOrgName
        {
            get
            {
                return this._originatingOrgName;
            }
            set
            {
                this._originatingOrgName = value;
            }
        }

        public string OriginatingOrg
        {
            get
            {
                return this._originatingOrg;
            }
            set
            {
                this._originatingOrg = value;
            }
        }

        /// <summary>
        /// Setting null here makes GetSchemaObject write creationDateSpecified false.
        /// </summary>
        public System.Nullable<System.DateTime> CreationDate
        {
            get
            {
                return this._creationDate;
            }
            set
            {
                this._creationDate = value;
            }
        }

        public System.Nullable<System.DateTime> ExpirationTime
        {
            get
            {
                return this._expirationTime;
            }
            set
            {
                this._expirationTime = value;
            }
        }

        public string TimeoutAction
        {
            get
            {
                return this._timeoutAction;
            }
            set
            {
                this._timeoutAction = value;
            }
        }

        public string Task
        {
            get
            {
                return this._task;
            }
            set
            {
                this._task = value;
            }
        }

        public string JobStatus
        {
            get
            {
                return this._jobStatus;
            }
            set
            {
                this._jobStatus = value;
            }
        }

        /// <summary>
        /// Reads through the public properties, so values changed with the setters after population
        /// are the ones written out.
        /// </summary>
        internal override object GetSchemaObject()
        {
            EvteTo.VimAutomation.Cloud.Schema.QueryResultBlockingTaskRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultBlockingTaskRecordType();
            schemaObject.originatingOrgName = this.OriginatingOrgName;
            schemaObject.ownerName = this.OwnerName;
            schemaObject.operationName = this.OperationName;
            schemaObject.jobStatus = this.JobStatus;
            schemaObject.status = this.Status;
            schemaObject.task = this.Task;
            schemaObject.originatingOrg = this.OriginatingOrg;
            schemaObject.type = this.Type;
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])(this.AnyAttr);
            schemaObject.timeoutAction = this.TimeoutAction;
            schemaObject.id = this.Id;
            // Example: a CreationDate holding a value puts that value in creationDate and sets the
            // flag true. A null CreationDate only sets the flag false and leaves creationDate as
            // the new object has it.
            if ((this.CreationDate != null))
            {
                schemaObject.creationDate = this.CreationDate.Value;
                schemaObject.creationDateSpecified = true;
            }
            else
            {
                schemaObject.creationDateSpecified = false;
            }
            if ((this.ExpirationTime != null))
            {
                schemaObject.expirationTime = this.ExpirationTime.Value;
                schemaObject.expirationTimeSpecified = true;
            }
            else
            {
                schemaObject.expirationTimeSpecified = false;
            }
            schemaObject.owner = this.Owner;
            schemaObject.href = this.Href;
            // A null Link leaves the schema Link unassigned. Otherwise the array gets the same
            // length and order, with each entry built by that link's own GetSchemaObject, and a
            // null entry throws NullReferenceException.
            if ((this.Link != null))
            {
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[this.Link.Length];
                for (int i = 0; (i < this.Link.Length); i = (i + 1))
                {
                    schemaObject.Link[i] = ((EvteTo.VimAutomation.Cloud.Schema.LinkType)(this.Link[i].GetSchemaObject()));
                }
            }
            // A new object is built on each call, so setting a property on this record afterwards
            // does not change what was returned.
            return schemaObject;
        }
    }
}

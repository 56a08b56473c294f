/*
 * Wraps one event row of a query result. The internal constructor hands the
 * QueryResultEventRecordType and CloudClient to the base class, then PopulateFromSchemaObject
 * copies the event's strings, its optional timestamp and its optional integer status, finishing
 * with AfterUpdateFromServer. GetSchemaObject reverses this into a fresh
 * QueryResultEventRecordType, restoring each ...Specified flag from whether the nullable property
 * holds a value and converting the inherited links one by one.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    using System.Xml.Serialization;
    using EvteTo.VimAutomation.Cloud.Schema;
    using System.Xml;
    using Spring.Rest.Client;
    
    
    public class QueryResultEventRecord : QueryResultRecord {
        private string _eventType;
        
        /// <summary>
        /// Null when the row had no timeStamp element; the DateTime is stored as received, with no
        /// time-zone conversion here.
        /// </summary>
        private System.Nullable<System.DateTime> _timeStamp;
        
        /// <summary>
        /// Kept as the raw integer from the row, or null when absent.
        /// </summary>
        private System.Nullable<int> _eventStatus;
        
        private string _userName;
        
        private string _orgName;
        
        private string _entity;
        
        private string _entityType;
        
        private string _entityName;
        
        internal QueryResultEventRecord(QueryResultEventRecordType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Casting throws InvalidCastException for any type other than QueryResultEventRecordType;
        /// the base call precedes the field copies and AfterUpdateFromServer follows them.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultEventRecordType schemaData = ((QueryResultEventRecordType)(schemaObjectData));
            this._eventType = schemaData.eventType;
            // Only a set timeStampSpecified flag copies the timestamp; otherwise the field keeps
            // its current value, so the default DateTime of an unspecified element is never
            // stored.
            if (schemaData.timeStampSpecified) {
                this._timeStamp = new System.Nullable<System.DateTime>(schemaData.timeStamp);
            }
            if (schemaData.eventStatusSpecified) {
                this._eventStatus = new System.Nullable<int>(schemaData.eventStatus);
            }
            this._userName = schemaData.userName;
            this._orgName = schemaData.orgName;
            this._entity = schemaData.entity;
            this._entityType = schemaData.entityType;
            this._entityName = schemaData.entityName;
            this.AfterUpdateFromServer();
        }

        public QueryResultEventRecord() {
        }
        
        public string EventType {
            get {
                return this._eventType;
            }
            set {
                this._eventType = value;
            }
        }
        
        public System.Nullable<System.DateTime> TimeStamp {
            get {
                return this._timeStamp;
            }
            set {
                this._timeStamp = value;
            }
        }
        
        public System.Nullable<int> EventStatus {
            get {
                return this._eventStatus;
            }
            set {
                this._eventStatus = value;
            }
        }
        
        public string UserName {
            get {
                return this._userName;
            }
            set {
                this._userName = value;
            }
        }
        
        public string OrgName {
            get {
                return this._orgName;
            }
            set {
                this._orgName = value;
            }
        }
        
        public string Entity {
            get {
                return this._entity;
            }
            set {
                this._entity = value;
            }
        }
        
        public string EntityType {
            get {
                return this._entityType;
            }
            set {
                this._entityType = value;
            }
        }
        
        public string EntityName {
            get {
                return this._entityName;
            }
            set {
                this._entityName = value;
            }
        }
        
        /// <summary>
        /// Example: TimeStamp = null sets timeStampSpecified false and leaves timeStamp unassigned;
        /// EventStatus = 0 sets eventStatus 0 with eventStatusSpecified true.
        /// </summary>
        internal override object GetSchemaObject() {
            QueryResultEventRecordType toReturn = new QueryResultEventRecordType();
            toReturn.id = this.Id;
            if (this.TimeStamp.HasValue) {
                toReturn.timeStamp = this.TimeStamp.Value;
                toReturn.timeStampSpecified = true;
            }
            else {
                toReturn.timeStampSpecified = false;
            }
            toReturn.entity = this.Entity;
            toReturn.userName = this.UserName;
            toReturn.eventType = this.EventType;
            toReturn.entityType = this.EntityType;
            toReturn.orgName = this.OrgName;
            toReturn.type = this.Type;
            toReturn.href = this.Href;
            if (this.EventStatus.HasValue) {
                toReturn.eventStatus = this.EventStatus.Value;
                toReturn.eventStatusSpecified = true;
            }
            else {
                toReturn.eventStatusSpecified = false;
            }
            // The cast throws InvalidCastException unless AnyAttr is an XmlAttribute array or
            // null.
            toReturn.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            toReturn.entityName = this.EntityName;
            // When Link is null the result's Link is not assigned; otherwise a same-length array
            // is filled in order, and a null element throws NullReferenceException.
            if ((this.Link != null)) {
                int index = 0;
                toReturn.Link = new LinkType[this.Link.Length];
                for (index = 0; index < this.Link.Length; index = index + 1) {
                    toReturn.Link[index] = ((LinkType)(this.Link[index].GetSchemaObject()));
                }
            }
            return toReturn;
        }
    }
}

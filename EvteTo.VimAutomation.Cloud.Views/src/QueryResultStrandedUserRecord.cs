/*
 * Represents one stranded user row from a query result: names, a sync flag and two virtual machine
 * counts. It maps that row to and from QueryResultStrandedUserRecordType. PopulateFromSchemaObject
 * runs the base copy, then copies the strings directly and takes each optional value only when its
 * Specified flag is set, and finally calls AfterUpdateFromServer. GetSchemaObject reverses this:
 * each nullable becomes a value plus a Specified flag, alongside the inherited Id, Type, Href,
 * AnyAttr and links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultStrandedUserRecord : QueryResultRecord
    {
        internal QueryResultStrandedUserRecord(QueryResultStrandedUserRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // Populates the user fields before the constructor returns. The parameterless
            // constructor leaves every field null.
            PopulateFromSchemaObject(schemaObject, client);
        }
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultStrandedUserRecordType obj = (QueryResultStrandedUserRecordType)schemaObjectData;
            this._name = obj.name;
            this._fullName = obj.fullName;
            // Each optional value is read only when its flag is set. For example,
            // numberOfDeployedVMs 3 with numberOfStoredVMs unspecified ends with
            // NumberOfDeployedVMs 3, while NumberOfStoredVMs keeps its prior value, which is null
            // on a new object.
            if (obj.isInSyncSpecified) { this._isInSync = obj.isInSync; }
            if (obj.numberOfDeployedVMsSpecified) { this._numberOfDeployedVMs = obj.numberOfDeployedVMs; }
            if (obj.numberOfStoredVMsSpecified) { this._numberOfStoredVMs = obj.numberOfStoredVMs; }
            // Runs after every field is set, so it sees the complete record.
            AfterUpdateFromServer();
        }

        public QueryResultStrandedUserRecord() : base()
        {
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
        
        private string _fullName;

        public string FullName
        {
            get
            {
                return _fullName; 
            } 
            set 
            { 
                _fullName = value; 
            }
        }
        
        private bool? _isInSync;

        public bool? IsInSync
        {
            get
            {
                return _isInSync; 
            } 
            set 
            { 
                _isInSync = value; 
            }
        }
        
        /// <summary>
        /// Null means the count was not reported. Zero is a real count and is kept as zero.
        /// </summary>
        private int? _numberOfDeployedVMs;

        public int? NumberOfDeployedVMs
        {
            get
            {
                return _numberOfDeployedVMs; 
            } 
            set 
            { 
                _numberOfDeployedVMs = value; 
            }
        }
        
        private int? _numberOfStoredVMs;

        public int? NumberOfStoredVMs
        {
            get
            {
                return _numberOfStoredVMs; 
            } 
            set 
            { 
                _numberOfStoredVMs = value; 
            }
        }
        
        // This is used internally to convert the view object into a schema object for the REST API wrapper
        internal override object GetSchemaObject()
        {
            QueryResultStrandedUserRecordType obj = new QueryResultStrandedUserRecordType();
            
            obj.id = this.Id;
            // Counts map back as value plus flag. NumberOfStoredVMs 0 is sent as a specified zero,
            // while null only clears numberOfStoredVMsSpecified.
            if (this.NumberOfStoredVMs != null) { obj.numberOfStoredVMs = NumberOfStoredVMs.Value; obj.numberOfStoredVMsSpecified = true; } else { obj.numberOfStoredVMsSpecified = false; }
            // The same rule applies to the sync flag: false is sent as a specified false, and null
            // is marked absent.
            if (this.IsInSync != null) { obj.isInSync = IsInSync.Value; obj.isInSyncSpecified = true; } else { obj.isInSyncSpecified = false; }
            if (this.NumberOfDeployedVMs != null) { obj.numberOfDeployedVMs = NumberOfDeployedVMs.Value; obj.numberOfDeployedVMsSpecified = true; } else { obj.numberOfDeployedVMsSpecified = false; }
            obj.name = this.Name;
            obj.fullName = this.FullName;
            obj.type = this.Type;
            obj.href = this.Href;
            obj.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Each link converts itself, in order. A null Link array leaves obj.Link unset.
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

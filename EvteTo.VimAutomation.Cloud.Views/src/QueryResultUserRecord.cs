/*
 * Represents one user row from a query result: names, enabled and directory flags, and virtual
 * machine counts with their quotas. It maps that row to and from QueryResultUserRecordType.
 * PopulateFromSchemaObject lets the base record copy shared fields, copies the two strings
 * directly, and takes each of the six optional values only when its Specified flag is set, before
 * calling AfterUpdateFromServer. GetSchemaObject builds a new schema object, turning each nullable
 * into a value and flag pair and adding the inherited Id, Type, Href, AnyAttr and links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class QueryResultUserRecord : QueryResultRecord
    {
        internal QueryResultUserRecord(QueryResultUserRecordType schemaObject, CloudClient client) : base(schemaObject, client)
        {
            // Fills the user fields from the server data before the constructor returns. The
            // parameterless constructor leaves them null.
            PopulateFromSchemaObject(schemaObject, client);
        }
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // The cast throws InvalidCastException for any other schema type.
            QueryResultUserRecordType obj = (QueryResultUserRecordType)schemaObjectData;
            this._name = obj.name;
            this._fullName = obj.fullName;
            // Each optional value is read only when its flag is set. For example, deployedVMQuota
            // 10 with storedVMQuota unspecified ends with DeployedVMQuota 10, while StoredVMQuota
            // keeps its prior value, which is null on a new object.
            if (obj.isEnabledSpecified) { this._isEnabled = obj.isEnabled; }
            if (obj.numberOfDeployedVMsSpecified) { this._numberOfDeployedVMs = obj.numberOfDeployedVMs; }
            if (obj.deployedVMQuotaSpecified) { this._deployedVMQuota = obj.deployedVMQuota; }
            if (obj.numberOfStoredVMsSpecified) { this._numberOfStoredVMs = obj.numberOfStoredVMs; }
            if (obj.storedVMQuotaSpecified) { this._storedVMQuota = obj.storedVMQuota; }
            if (obj.isLdapUserSpecified) { this._isLdapUser = obj.isLdapUser; }
            // Runs after every field is copied, so it sees the complete record.
            AfterUpdateFromServer();
        }

        public QueryResultUserRecord() : base()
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
        
        /// <summary>
        /// Null means the server did not send the flag, which is distinct from false.
        /// </summary>
        private bool? _isEnabled;

        public bool? IsEnabled
        {
            get
            {
                return _isEnabled; 
            } 
            set 
            { 
                _isEnabled = value; 
            }
        }
        
        /// <summary>
        /// Null means the count was not reported. Zero is kept as a real count.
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
        
        /// <summary>
        /// Paired with NumberOfDeployedVMs. Both come across separately, and nothing here compares
        /// or limits one against the other.
        /// </summary>
        private int? _deployedVMQuota;

        public int? DeployedVMQuota
        {
            get
            {
                return _deployedVMQuota; 
            } 
            set 
            { 
                _deployedVMQuota = value; 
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
        
        /// <summary>
        /// Paired with NumberOfStoredVMs in the same way, and copied independently of it.
        /// </summary>
        private int? _storedVMQuota;

        public int? StoredVMQuota
        {
            get
            {
                return _storedVMQuota; 
            } 
            set 
            { 
                _storedVMQuota = value; 
            }
        }
        
        private bool? _isLdapUser;

        public bool? IsLdapUser
        {
            get
            {
                return _isLdapUser; 
            } 
            set 
            { 
                _isLdapUser = value; 
            }
        }
        
        // This is used internally to convert the view object into a schema object for the REST API wrapper
        internal override object GetSchemaObject()
        {
            QueryResultUserRecordType obj = new QueryResultUserRecordType();
            
            // Each nullable becomes a value plus a Specified flag. For example, IsLdapUser false
            // is sent as a specified false, and a null only clears isLdapUserSpecified. Each line
            // writes a separate member, so their order does not affect the result.
            if (this.IsLdapUser != null) { obj.isLdapUser = IsLdapUser.Value; obj.isLdapUserSpecified = true; } else { obj.isLdapUserSpecified = false; }
            if (this.StoredVMQuota != null) { obj.storedVMQuota = StoredVMQuota.Value; obj.storedVMQuotaSpecified = true; } else { obj.storedVMQuotaSpecified = false; }
            obj.id = this.Id;
            if (this.NumberOfStoredVMs != null) { obj.numberOfStoredVMs = NumberOfStoredVMs.Value; obj.numberOfStoredVMsSpecified = true; } else { obj.numberOfStoredVMsSpecified = false; }
            if (this.NumberOfDeployedVMs != null) { obj.numberOfDeployedVMs = NumberOfDeployedVMs.Value; obj.numberOfDeployedVMsSpecified = true; } else { obj.numberOfDeployedVMsSpecified = false; }
            obj.name = this.Name;
            // A DeployedVMQuota of 0 is sent as a specified zero, not as an absent value.
            if (this.DeployedVMQuota != null) { obj.deployedVMQuota = DeployedVMQuota.Value; obj.deployedVMQuotaSpecified = true; } else { obj.deployedVMQuotaSpecified = false; }
            obj.fullName = this.FullName;
            obj.type = this.Type;
            obj.href = this.Href;
            // IsEnabled follows the same rule: a null IsEnabled leaves isEnabled untouched and
            // only clears its flag.
            if (this.IsEnabled != null) { obj.isEnabled = IsEnabled.Value; obj.isEnabledSpecified = true; } else { obj.isEnabledSpecified = false; }
            obj.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            // Links are converted in index order, and each view supplies its own LinkType. A null
            // Link array leaves obj.Link unset.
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

using System;
using System.Xml;
using schema = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// AdminUser Query Result record
    /// <para />
    /// This is a System Administrator specific build of the vCloud API &quot;UserRecordType&quot;,
    /// which represents information about a given User in the System.
    /// </summary>
    /// <remarks>
    /// These query results may provide a very convenient way to discover cloud status from a system administrator perspective. 
    /// Such queries are particularly useful when there are a large number of entities in the system. 
    /// You can execute a query using any of the metadata fields that can be specified as sort or filter criteria. 
    /// Typically, the sort and filter fields are those that have corresponding columns within the search results.
    /// </remarks>
    public class QueryResultAdminUserRecord : QueryResultRecord
    {

        #region Private members ...

        private string _name;
        private string _org;
        private string _fullName;
        private Nullable<bool> _isEnabled;
        private Nullable<int> _numberOfDeployedVMs;
        private Nullable<int> _deployedVMQuota;
        private Nullable<int> _numberOfStoredVMs;
        private Nullable<int> _storedVMQuota;
        private Nullable<bool> _isLdapUser;
        private Nullable<int> _deployedVMQuotaRank;
        private Nullable<int> _storedVMQuotaRank;
        #endregion

        /// <summary>
        /// The base constructor runs first, then this class fills its own fields from the same
        /// schema object.
        /// </summary>
        internal QueryResultAdminUserRecord(schema.QueryResultAdminUserRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Reads the user fields from the server record and can also be used to refresh an existing
        /// record.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // Base fields are filled before this class's own fields.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            // A direct cast, so a schema object of another type throws InvalidCastException.
            schema.QueryResultAdminUserRecordType schemaObject = (schema.QueryResultAdminUserRecordType)schemaObjectData;

            _name = schemaObject.name;
            _org = schemaObject.org;
            _fullName = schemaObject.fullName;
            // Each nullable value is copied only when its Specified flag is set. An unspecified
            // value leaves the field as it was, so a refreshed record can keep an older value
            // rather than becoming null.
            if (schemaObject.isEnabledSpecified)
            {
                _isEnabled = schemaObject.isEnabled;
            }            
            if (schemaObject.numberOfDeployedVMsSpecified)
            {
                _numberOfDeployedVMs = schemaObject.numberOfDeployedVMs;
            }
            if (schemaObject.deployedVMQuotaSpecified)
            {
                _deployedVMQuota = schemaObject.deployedVMQuota;
            }
            if (schemaObject.numberOfStoredVMsSpecified)
            {
                _numberOfStoredVMs = schemaObject.numberOfStoredVMs;
            }
            if (schemaObject.storedVMQuotaSpecified)
            {
                _storedVMQuota = schemaObject.storedVMQuota;
            }
            if (schemaObject.isLdapUserSpecified)
            {
                _isLdapUser = schemaObject.isLdapUser;
            }
            if (schemaObject.deployedVMQuotaRankSpecified)
            {
                _deployedVMQuotaRank = schemaObject.deployedVMQuotaRank;
            }
            if (schemaObject.storedVMQuotaRankSpecified)
            {
                _storedVMQuotaRank = schemaObject.storedVMQuotaRank;
            }

            // Called only after every field has been copied.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Create a new, empty Adminrecord.
        /// This is useful for sending to Query for sorting and filtering.
        /// </summary>
        public QueryResultAdminUserRecord()
        {
        }

        /// <summary>
        /// System name of the user
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Organization that this User belongs to.
        /// </summary>
        public string Org
        {
            get { return _org; }
            set { _org = value; }
        }

        /// <summary>
        /// Full name of the user
        /// </summary>
        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }

        /// <summary>
        /// Determines whether or not the User is enabled to log in.
        /// </summary>
        public Nullable<bool> IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        /// <summary>
        /// A declaration of how many deployed VMs this user owns.
        /// </summary>
        public Nullable<int> NumberOfDeployedVMs
        {
            get { return _numberOfDeployedVMs; }
            set { _numberOfDeployedVMs = value; }
        }

        /// <summary>
        /// The deployedVMQuota for this user, which may have been overwritten from the SYSTEM default.
        /// </summary>
        public Nullable<int> DeployedVMQuota
        {
            get { return _deployedVMQuota; }
            set { _deployedVMQuota = value; }
        }

        /// <summary>
        /// A declaration of how many stored VMs this user owns 
        /// </summary>
        public Nullable<int> NumberOfStoredVMs
        {
            get { return _numberOfStoredVMs; }
            set { _numberOfStoredVMs = value; }
        }

        /// <summary>
        /// The storedVMQuota for this user, which may have been overwritten from the SYSTEM default.
        /// </summary>
        public Nullable<int> StoredVMQuota
        {
            get { return _storedVMQuota; }
            set { _storedVMQuota = value; }
        }

        /// <summary>
        /// True if this user is imported from LDAP
        /// </summary>
        public Nullable<bool> IsLdapUser
        {
            get { return _isLdapUser; }
            set { _isLdapUser = value; }
        }

        /// <summary>
        /// The order of deployedVMQuota relative to all other deployedVMQuotas (a HIGN number indicates second-class service).
        /// </summary>
        public Nullable<int> DeployedVMQuotaRank
        {
            get { return _deployedVMQuotaRank; }
            set { _deployedVMQuotaRank = value; }
        }

        /// <summary>
        /// The order of storedVMQuota values relative to all other storedVMQuotas (a HIGN number indicates second-class service).
        /// </summary>
        public Nullable<int> StoredVMQuotaRank
        {
            get { return _storedVMQuotaRank; }
            set { _storedVMQuotaRank = value; }
        }

        /// <summary>
        /// Converts the record back to the schema type for use as query criteria. Every nullable
        /// value is written together with its Specified flag.
        /// </summary>
        internal override object GetSchemaObject()
        {
            schema.QueryResultAdminUserRecordType schemaRecord =
                new schema.QueryResultAdminUserRecordType();

            // For each nullable, null means Specified = false and the value is left out. For
            // example, StoredVMQuotaRank = 3 sends 3 with the flag set, while null sends nothing
            // even though the int field holds 0.
            if (StoredVMQuotaRank != null)
            {
                schemaRecord.storedVMQuotaRank = StoredVMQuotaRank.Value;
                schemaRecord.storedVMQuotaRankSpecified = true;
            }
            else
            {
                schemaRecord.storedVMQuotaRankSpecified = false;
            }

            if (IsLdapUser != null)
            {
                schemaRecord.isLdapUser = IsLdapUser.Value;
                schemaRecord.isLdapUserSpecified = true;
            }
            else
            {
                schemaRecord.isLdapUserSpecified = false;
            }

            if (DeployedVMQuotaRank != null)
            {
                schemaRecord.deployedVMQuotaRank = DeployedVMQuotaRank.Value;
                schemaRecord.deployedVMQuotaRankSpecified = true;
            }
            else
            {
                schemaRecord.deployedVMQuotaRankSpecified = false;
            }

            if (NumberOfDeployedVMs != null)
            {
                schemaRecord.numberOfDeployedVMs = NumberOfDeployedVMs.Value;
                schemaRecord.numberOfDeployedVMsSpecified = true;
            }
            else
            {
                schemaRecord.numberOfDeployedVMsSpecified = false;
            }

            if (DeployedVMQuota != null)
            {
                schemaRecord.deployedVMQuota = DeployedVMQuota.Value;
                schemaRecord.deployedVMQuotaSpecified = true;
            }
            else
            {
                schemaRecord.deployedVMQuotaSpecified = false;
            }

            schemaRecord.type = Type;
            schemaRecord.org = this.Org;
            // The cast requires AnyAttr to be an XmlAttribute array or null.
            schemaRecord.AnyAttr = (XmlAttribute[])AnyAttr;

            if (IsEnabled != null)
            {
                schemaRecord.isEnabled = IsEnabled.Value;
                schemaRecord.isEnabledSpecified = true;
            }
            else
            {
                schemaRecord.isEnabledSpecified = false;
            }

            schemaRecord.id = Id;

            if (StoredVMQuota != null)
            {
                schemaRecord.storedVMQuota = StoredVMQuota.Value;
                schemaRecord.storedVMQuotaSpecified = true;
            }
            else
            {
                schemaRecord.storedVMQuotaSpecified = false;
            }

            if (NumberOfStoredVMs != null)
            {
                schemaRecord.numberOfStoredVMs = NumberOfStoredVMs.Value;
                schemaRecord.numberOfStoredVMsSpecified = true;
            }
            else
            {
                schemaRecord.numberOfStoredVMsSpecified = false;
            }

            schemaRecord.name = Name;
            schemaRecord.fullName = FullName;
            schemaRecord.href = Href;

            // Links are copied one for one in order. A null Link stays null in the output.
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
    }
}

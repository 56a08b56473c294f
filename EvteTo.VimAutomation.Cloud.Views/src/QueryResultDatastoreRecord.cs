/*
 * Wraps one datastore row of a query result and converts it both ways between the schema type and
 * plain properties. The internal constructor passes the QueryResultDatastoreRecordType and
 * CloudClient to the base class first, then PopulateFromSchemaObject copies the row into string
 * and nullable fields and finally calls AfterUpdateFromServer. GetSchemaObject goes the other way,
 * building a fresh QueryResultDatastoreRecordType from the current property values plus the
 * inherited Id, Type, Href, AnyAttr and Link. Value-type columns follow the XmlSerializer
 * convention of a companion ...Specified flag, which this class maps to and from null. The public
 * parameterless constructor allows a record to be built by hand through the setters before
 * GetSchemaObject is called.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    using System.Xml.Serialization;
    using EvteTo.VimAutomation.Cloud.Schema;
    using System.Xml;
    using Spring.Rest.Client;
    
    
    public class QueryResultDatastoreRecord : QueryResultRecord {
        private string _name;
        
        private string _datastoreType;
        
        private System.Nullable<bool> _isEnabled;
        
        private System.Nullable<bool> _isDeleted;
        
        /// <summary>
        /// Null means the row carried no storageUsedMB element, which is distinct from a reported
        /// value of zero; the three other storage sizes below follow the same rule.
        /// </summary>
        private System.Nullable<long> _storageUsedMB;
        
        private System.Nullable<long> _storageMB;
        
        private System.Nullable<long> _provisionedStorageMB;
        
        private System.Nullable<long> _requestedStorageMB;
        
        private string _vc;
        
        private string _vcName;
        
        private string _moref;
        
        /// <summary>
        /// Null when the numberOfProviderVdcs element was absent; a present value of 0 is kept as
        /// 0.
        /// </summary>
        private System.Nullable<int> _numberOfProviderVdcs;
        
        internal QueryResultDatastoreRecord(QueryResultDatastoreRecordType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            // Runs after the base constructor has consumed the same arguments, so the inherited
            // members and the fields of this class come from one schema object.
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Accepts only a QueryResultDatastoreRecordType; any other type throws
        /// InvalidCastException at the cast. The base call comes first so inherited members are
        /// filled before AfterUpdateFromServer runs at the end.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultDatastoreRecordType schemaData = ((QueryResultDatastoreRecordType)(schemaObjectData));
            this._name = schemaData.name;
            this._datastoreType = schemaData.datastoreType;
            // A value-type column is read only when its Specified flag is set; otherwise the field
            // keeps its current value, which is null on a new record, so an absent isEnabled never
            // turns into false.
            if (schemaData.isEnabledSpecified) {
                this._isEnabled = new System.Nullable<bool>(schemaData.isEnabled);
            }
            if (schemaData.isDeletedSpecified) {
                this._isDeleted = new System.Nullable<bool>(schemaData.isDeleted);
            }
            if (schemaData.storageUsedMBSpecified) {
                this._storageUsedMB = new System.Nullable<long>(schemaData.storageUsedMB);
            }
            if (schemaData.storageMBSpecified) {
                this._storageMB = new System.Nullable<long>(schemaData.storageMB);
            }
            if (schemaData.provisionedStorageMBSpecified) {
                this._provisionedStorageMB = new System.Nullable<long>(schemaData.provisionedStorageMB);
            }
            if (schemaData.requestedStorageMBSpecified) {
                this._requestedStorageMB = new System.Nullable<long>(schemaData.requestedStorageMB);
            }
            // String columns are copied unchanged, null included, with no Specified check.
            this._vc = schemaData.vc;
            this._vcName = schemaData.vcName;
            this._moref = schemaData.moref;
            if (schemaData.numberOfProviderVdcsSpecified) {
                this._numberOfProviderVdcs = new System.Nullable<int>(schemaData.numberOfProviderVdcs);
            }
            // Called only after every field above has been assigned, so it sees the complete
            // record.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every field declared here null; GetSchemaObject on such a record clears the
        /// Specified flag of each value-type column.
        /// </summary>
        public QueryResultDatastoreRecord() {
        }
        
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
            }
        }
        
        public string DatastoreType {
            get {
                return this._datastoreType;
            }
            set {
                this._datastoreType = value;
            }
        }
        
        public System.Nullable<bool> IsEnabled {
            get {
                return this._isEnabled;
            }
            set {
                this._isEnabled = value;
            }
        }
        
        public System.Nullable<bool> IsDeleted {
            get {
                return this._isDeleted;
            }
            set {
                this._isDeleted = value;
            }
        }
        
        public System.Nullable<long> StorageUsedMB {
            get {
                return this._storageUsedMB;
            }
            set {
                this._storageUsedMB = value;
            }
        }
        
        public System.Nullable<long> StorageMB {
            get {
                return this._storageMB;
            }
            set {
                this._storageMB = value;
            }
        }
        
        /// <summary>
        /// Assigning null here makes GetSchemaObject set provisionedStorageMBSpecified to false, so
        /// the value is left out when serialized.
        /// </summary>
        public System.Nullable<long> ProvisionedStorageMB {
            get {
                return this._provisionedStorageMB;
            }
            set {
                this._provisionedStorageMB = value;
            }
        }
        
        public System.Nullable<long> RequestedStorageMB {
            get {
                return this._requestedStorageMB;
            }
            set {
                this._requestedStorageMB = value;
            }
        }
        
        public string Vc {
            get {
                return this._vc;
            }
            set {
                this._vc = value;
            }
        }
        
        public string VcName {
            get {
                return this._vcName;
            }
            set {
                this._vcName = value;
            }
        }
        
        public string Moref {
            get {
                return this._moref;
            }
            set {
                this._moref = value;
            }
        }
        
        public System.Nullable<int> NumberOfProviderVdcs {
            get {
                return this._numberOfProviderVdcs;
            }
            set {
                this._numberOfProviderVdcs = value;
            }
        }
        
        /// <summary>
        /// Builds a new schema object on every call, so values changed through the setters since
        /// population are what gets written. Example: StorageMB = 2048 gives storageMB 2048 with
        /// storageMBSpecified true; StorageMB = null gives storageMBSpecified false and storageMB
        /// is not assigned.
        /// </summary>
        internal override object GetSchemaObject() {
            QueryResultDatastoreRecordType toReturn = new QueryResultDatastoreRecordType();
            toReturn.moref = this.Moref;
            toReturn.vcName = this.VcName;
            // Each else branch sets the flag to false explicitly, so a null property always maps
            // to an unspecified element.
            if (this.ProvisionedStorageMB.HasValue) {
                toReturn.provisionedStorageMB = this.ProvisionedStorageMB.Value;
                toReturn.provisionedStorageMBSpecified = true;
            }
            else {
                toReturn.provisionedStorageMBSpecified = false;
            }
            if (this.NumberOfProviderVdcs.HasValue) {
                toReturn.numberOfProviderVdcs = this.NumberOfProviderVdcs.Value;
                toReturn.numberOfProviderVdcsSpecified = true;
            }
            else {
                toReturn.numberOfProviderVdcsSpecified = false;
            }
            toReturn.type = this.Type;
            if (this.IsDeleted.HasValue) {
                toReturn.isDeleted = this.IsDeleted.Value;
                toReturn.isDeletedSpecified = true;
            }
            else {
                toReturn.isDeletedSpecified = false;
            }
            if (this.RequestedStorageMB.HasValue) {
                toReturn.requestedStorageMB = this.RequestedStorageMB.Value;
                toReturn.requestedStorageMBSpecified = true;
            }
            else {
                toReturn.requestedStorageMBSpecified = false;
            }
            // The cast throws InvalidCastException if AnyAttr holds something other than an
            // XmlAttribute array; a null value passes through as null.
            toReturn.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            if (this.IsEnabled.HasValue) {
                toReturn.isEnabled = this.IsEnabled.Value;
                toReturn.isEnabledSpecified = true;
            }
            else {
                toReturn.isEnabledSpecified = false;
            }
            if (this.StorageUsedMB.HasValue) {
                toReturn.storageUsedMB = this.StorageUsedMB.Value;
                toReturn.storageUsedMBSpecified = true;
            }
            else {
                toReturn.storageUsedMBSpecified = false;
            }
            toReturn.id = this.Id;
            if (this.StorageMB.HasValue) {
                toReturn.storageMB = this.StorageMB.Value;
                toReturn.storageMBSpecified = true;
            }
            else {
                toReturn.storageMBSpecified = false;
            }
            toReturn.datastoreType = this.DatastoreType;
            toReturn.name = this.Name;
            toReturn.vc = this.Vc;
            toReturn.href = this.Href;
            // When Link is null the result's Link is not assigned; otherwise an array of the same
            // length is filled in the same order, each LinkType coming from that element's own
            // GetSchemaObject, and a null element throws NullReferenceException.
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

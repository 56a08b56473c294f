/*
 * Wraps one host row of a query result, moving its name, version string, its vc strings and a
 * dozen optional status values between a QueryResultHostRecordType and plain properties. The
 * internal constructor lets the base class consume the schema object and CloudClient, then
 * PopulateFromSchemaObject copies each column and calls AfterUpdateFromServer once all are set.
 * GetSchemaObject does the reverse into a new schema object, turning null into a cleared
 * ...Specified flag and a value into a set one, and converting the inherited links element by
 * element. Records built with the public constructor start with every field of this class null.
 */
namespace EvteTo.VimAutomation.Cloud.Views {
    using System.Xml.Serialization;
    using EvteTo.VimAutomation.Cloud.Schema;
    using System.Xml;
    using Spring.Rest.Client;
    
    
    public class QueryResultHostRecord : QueryResultRecord {
        private string _name;
        
        private System.Nullable<bool> _isEnabled;
        
        private System.Nullable<bool> _isDeleted;
        
        private System.Nullable<bool> _isBusy;
        
        private System.Nullable<bool> _isPrepared;
        
        private System.Nullable<bool> _isSupported;
        
        private System.Nullable<bool> _isHung;
        
        private System.Nullable<bool> _isPendingUpgrade;
        
        /// <summary>
        /// Holds the raw integer state from the row, or null when the element was absent.
        /// </summary>
        private System.Nullable<int> _state;
        
        private string _osVersion;
        
        private System.Nullable<bool> _isCrossHostEnabled;
        
        /// <summary>
        /// Null means no numberOfVMs element was present; a host reporting zero machines stores 0,
        /// not null.
        /// </summary>
        private System.Nullable<int> _numberOfVMs;
        
        private System.Nullable<bool> _isInMaintenanceMode;
        
        private string _vc;
        
        private string _vcName;
        
        internal QueryResultHostRecord(QueryResultHostRecordType schemaObject, CloudClient client) : 
                base(schemaObject, client) {
            this.PopulateFromSchemaObject(schemaObject, client);
        }
        
        /// <summary>
        /// Throws InvalidCastException for any type other than QueryResultHostRecordType; the base
        /// call comes before the field copies and AfterUpdateFromServer after them.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            QueryResultHostRecordType schemaData = ((QueryResultHostRecordType)(schemaObjectData));
            this._name = schemaData.name;
            // Every boolean and integer column here is copied only when its Specified flag is set;
            // otherwise the field keeps its current value, null on a new record, so an unspecified
            // isBusy or state never reads as false or 0.
            if (schemaData.isEnabledSpecified) {
                this._isEnabled = new System.Nullable<bool>(schemaData.isEnabled);
            }
            if (schemaData.isDeletedSpecified) {
                this._isDeleted = new System.Nullable<bool>(schemaData.isDeleted);
            }
            if (schemaData.isBusySpecified) {
                this._isBusy = new System.Nullable<bool>(schemaData.isBusy);
            }
            if (schemaData.isPreparedSpecified) {
                this._isPrepared = new System.Nullable<bool>(schemaData.isPrepared);
            }
            if (schemaData.isSupportedSpecified) {
                this._isSupported = new System.Nullable<bool>(schemaData.isSupported);
            }
            if (schemaData.isHungSpecified) {
                this._isHung = new System.Nullable<bool>(schemaData.isHung);
            }
            if (schemaData.isPendingUpgradeSpecified) {
                this._isPendingUpgrade = new System.Nullable<bool>(schemaData.isPendingUpgrade);
            }
            if (schemaData.stateSpecified) {
                this._state = new System.Nullable<int>(schemaData.state);
            }
            // String columns such as osVersion are copied unchanged, null included, with no
            // Specified check.
            this._osVersion = schemaData.osVersion;
            if (schemaData.isCrossHostEnabledSpecified) {
                this._isCrossHostEnabled = new System.Nullable<bool>(schemaData.isCrossHostEnabled);
            }
            if (schemaData.numberOfVMsSpecified) {
                this._numberOfVMs = new System.Nullable<int>(schemaData.numberOfVMs);
            }
            if (schemaData.isInMaintenanceModeSpecified) {
                this._isInMaintenanceMode = new System.Nullable<bool>(schemaData.isInMaintenanceMode);
            }
            this._vc = schemaData.vc;
            this._vcName = schemaData.vcName;
            // Runs only after the last column is assigned, so it sees the complete host record.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every field declared here null; GetSchemaObject on such a record clears all
        /// eleven Specified flags.
        /// </summary>
        public QueryResultHostRecord() {
        }
        
        public string Name {
            get {
                return this._name;
            }
            set {
                this._name = value;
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
        
        public System.Nullable<bool> IsBusy {
            get {
                return this._isBusy;
            }
            set {
                this._isBusy = value;
            }
        }
        
        public System.Nullable<bool> IsPrepared {
            get {
                return this._isPrepared;
            }
            set {
                this._isPrepared = value;
            }
        }
        
        public System.Nullable<bool> IsSupported {
            get {
                return this._isSupported;
            }
            set {
                this._isSupported = value;
            }
        }
        
        public System.Nullable<bool> IsHung {
            get {
                return this._isHung;
            }
            set {
                this._isHung = value;
            }
        }
        
        public System.Nullable<bool> IsPendingUpgrade {
            get {
                return this._isPendingUpgrade;
            }
            set {
                this._isPendingUpgrade = value;
            }
        }
        
        /// <summary>
        /// Assigning null makes GetSchemaObject clear stateSpecified, so the value is left out when
        /// serialized.
        /// </summary>
        public System.Nullable<int> State {
            get {
                return this._state;
            }
            set {
                this._state = value;
            }
        }
        
        public string OsVersion {
            get {
                return this._osVersion;
            }
            set {
                this._osVersion = value;
            }
        }
        
        public System.Nullable<bool> IsCrossHostEnabled {
            get {
                return this._isCrossHostEnabled;
            }
            set {
                this._isCrossHostEnabled = value;
            }
        }
        
        public System.Nullable<int> NumberOfVMs {
            get {
                return this._numberOfVMs;
            }
            set {
                this._numberOfVMs = value;
            }
        }
        
        public System.Nullable<bool> IsInMaintenanceMode {
            get {
                return this._isInMaintenanceMode;
            }
            set {
                this._isInMaintenanceMode = value;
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
        
        /// <summary>
        /// Creates a new schema object on each call, so changes made through the setters since
        /// population are what gets written.
        /// </summary>
        internal override object GetSchemaObject() {
            QueryResultHostRecordType toReturn = new QueryResultHostRecordType();
            toReturn.vcName = this.VcName;
            // Example: IsSupported = true gives isSupported true with isSupportedSpecified true;
            // IsSupported = null gives isSupportedSpecified false and isSupported is not assigned.
            // Every nullable property below follows the same pattern.
            if (this.IsSupported.HasValue) {
                toReturn.isSupported = this.IsSupported.Value;
                toReturn.isSupportedSpecified = true;
            }
            else {
                toReturn.isSupportedSpecified = false;
            }
            if (this.IsInMaintenanceMode.HasValue) {
                toReturn.isInMaintenanceMode = this.IsInMaintenanceMode.Value;
                toReturn.isInMaintenanceModeSpecified = true;
            }
            else {
                toReturn.isInMaintenanceModeSpecified = false;
            }
            toReturn.osVersion = this.OsVersion;
            if (this.IsBusy.HasValue) {
                toReturn.isBusy = this.IsBusy.Value;
                toReturn.isBusySpecified = true;
            }
            else {
                toReturn.isBusySpecified = false;
            }
            // A State of 0 is still written with stateSpecified true; only null clears the flag.
            if (this.State.HasValue) {
                toReturn.state = this.State.Value;
                toReturn.stateSpecified = true;
            }
            else {
                toReturn.stateSpecified = false;
            }
            if (this.NumberOfVMs.HasValue) {
                toReturn.numberOfVMs = this.NumberOfVMs.Value;
                toReturn.numberOfVMsSpecified = true;
            }
            else {
                toReturn.numberOfVMsSpecified = false;
            }
            toReturn.type = this.Type;
            if (this.IsDeleted.HasValue) {
                toReturn.isDeleted = this.IsDeleted.Value;
                toReturn.isDeletedSpecified = true;
            }
            else {
                toReturn.isDeletedSpecified = false;
            }
            if (this.IsCrossHostEnabled.HasValue) {
                toReturn.isCrossHostEnabled = this.IsCrossHostEnabled.Value;
                toReturn.isCrossHostEnabledSpecified = true;
            }
            else {
                toReturn.isCrossHostEnabledSpecified = false;
            }
            // The cast throws InvalidCastException unless AnyAttr is an XmlAttribute array or
            // null.
            toReturn.AnyAttr = ((System.Xml.XmlAttribute[])(this.AnyAttr));
            if (this.IsEnabled.HasValue) {
                toReturn.isEnabled = this.IsEnabled.Value;
                toReturn.isEnabledSpecified = true;
            }
            else {
                toReturn.isEnabledSpecified = false;
            }
            toReturn.id = this.Id;
            if (this.IsPrepared.HasValue) {
                toReturn.isPrepared = this.IsPrepared.Value;
                toReturn.isPreparedSpecified = true;
            }
            else {
                toReturn.isPreparedSpecified = false;
            }
            toReturn.name = this.Name;
            toReturn.vc = this.Vc;
            toReturn.href = this.Href;
            if (this.IsHung.HasValue) {
                toReturn.isHung = this.IsHung.Value;
                toReturn.isHungSpecified = true;
            }
            else {
                toReturn.isHungSpecified = false;
            }
            if (this.IsPendingUpgrade.HasValue) {
                toReturn.isPendingUpgrade = this.IsPendingUpgrade.Value;
                toReturn.isPendingUpgradeSpecified = true;
            }
            else {
                toReturn.isPendingUpgradeSpecified = false;
            }
            // When Link is null the result's Link is not assigned; otherwise a same-length array
            // is filled in order from each element's GetSchemaObject, and a null element throws
            // NullReferenceException.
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

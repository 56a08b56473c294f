/*
 * Holds one provider VDC row from a query result as nullable and string properties, and converts
 * it to and from its schema type. The internal constructor hands the schema object to the base
 * class. It then runs PopulateFromSchemaObject, which keeps each optional value only when its
 * Specified flag is set and finally calls the AfterUpdateFromServer hook. Callers read or change
 * values through plain properties. GetSchemaObject builds a fresh schema object from them: each
 * null becomes a cleared Specified flag and each present value a set one, and the inherited id,
 * href, type, AnyAttr and Link data are added.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;
// Disabling warning due to specific comment format expected.
#pragma warning disable 1591

namespace EvteTo.VimAutomation.Cloud.Views {
    /// <summary>
    /// Each nullable field stands for a value the schema object may leave out: null means the value
    /// was not specified in the data copied in, or has not been set locally.
    /// </summary>
    public class QueryResultVELLATROProviderVdcRecord : QueryResultRecord {
        /// <summary>
        /// Copied on every populate whether or not the schema object carries it, so a null name
        /// there becomes null here.
        /// </summary>
        private string _name;

        private Nullable<bool> _isEnabled;

        private Nullable<bool> _isDeleted;

        /// <summary>
        /// Kept as int, while the nine CPU, memory and storage figures below are cast to long when
        /// copied in.
        /// </summary>
        private Nullable<int> _vcpuRatingMhz;

        private Nullable<long> _cpuAllocationMhz;

        private Nullable<long> _cpuLimitMhz;

        private Nullable<long> _cpuUsedMhz;

        private Nullable<long> _memoryAllocationMB;

        private Nullable<long> _memoryLimitMB;

        private Nullable<long> _memoryUsedMB;

        private Nullable<long> _storageAllocationMB;

        private Nullable<long> _storageLimitMB;

        private Nullable<long> _storageUsedMB;

        private Nullable<int> _numberOfDatastores;

        private Nullable<int> _numberOfVdcs;

        private Nullable<bool> _isBusy;

        /// <summary>
        /// Like _name, overwritten on every populate, null included.
        /// </summary>
        private string _status;

        /// <summary>
        /// Builds a record already filled from server data, for use inside the library; the base
        /// constructor receives the same schema object first.
        /// </summary>
        internal QueryResultVELLATROProviderVdcRecord(
            QueryResultVELLATROProviderVdcRecordType schemaObject, CloudClient client)
            : base(schemaObject, client) {
            // The override also calls the base populate step, so inherited fields are filled in
            // alongside this record's own.
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Can run again on an existing record. Optional fields are assigned only when their flag
        /// is set, so a value left unspecified in a later schema object keeps the earlier value
        /// instead of becoming null; name and status are always overwritten. For example, a record
        /// with IsBusy true, refreshed from an object whose isBusySpecified is false, still reports
        /// true.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            // Base first, so inherited id, href, type and links are in place before this type's
            // fields and before the hook runs.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException if a schema object of any other type is passed.
            QueryResultVELLATROProviderVdcRecordType schemaObject = (QueryResultVELLATROProviderVdcRecordType)schemaObjectData;
            _name = schemaObject.name;
            // The Specified flag alone decides presence; a plain bool would read false when
            // absent, so isEnabled is ignored while the flag is false.
            if (schemaObject.isEnabledSpecified) {
                _isEnabled = schemaObject.isEnabled;
            }

            if (schemaObject.isDeletedSpecified) {
                _isDeleted = schemaObject.isDeleted;
            }

            if (schemaObject.vcpuRatingMhzSpecified) {
                _vcpuRatingMhz = schemaObject.vcpuRatingMhz;
            }

            if (schemaObject.cpuAllocationMhzSpecified) {
                // The explicit cast turns the schema value into the long this field holds; the
                // other memory and storage figures follow the same rule.
                _cpuAllocationMhz = (long)schemaObject.cpuAllocationMhz;
            }

            if (schemaObject.cpuLimitMhzSpecified) {
                _cpuLimitMhz = (long)schemaObject.cpuLimitMhz;
            }

            if (schemaObject.cpuUsedMhzSpecified) {
                _cpuUsedMhz = (long)schemaObject.cpuUsedMhz;
            }

            if (schemaObject.memoryAllocationMBSpecified) {
                _memoryAllocationMB = (long)schemaObject.memoryAllocationMB;
            }

            if (schemaObject.memoryLimitMBSpecified) {
                _memoryLimitMB = (long)schemaObject.memoryLimitMB;
            }

            if (schemaObject.memoryUsedMBSpecified) {
                _memoryUsedMB = (long)schemaObject.memoryUsedMB;
            }

            if (schemaObject.storageAllocationMBSpecified) {
                _storageAllocationMB = (long)schemaObject.storageAllocationMB;
            }

            if (schemaObject.storageLimitMBSpecified) {
                _storageLimitMB = (long)schemaObject.storageLimitMB;
            }

            if (schemaObject.storageUsedMBSpecified) {
                _storageUsedMB = (long)schemaObject.storageUsedMB;
            }

            if (schemaObject.numberOfDatastoresSpecified) {
                _numberOfDatastores = schemaObject.numberOfDatastores;
            }

            if (schemaObject.numberOfVdcsSpecified) {
                _numberOfVdcs = schemaObject.numberOfVdcs;
            }

            if (schemaObject.isBusySpecified) {
                _isBusy = schemaObject.isBusy;
            }

            // Status has no presence flag, so a null status replaces any earlier one.
            _status = schemaObject.status;
            // Runs last, so the hook sees every field of the refreshed record.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every field null, so each optional value is written out as unspecified until its
        /// property is set.
        /// </summary>
        public QueryResultVELLATROProviderVdcRecord() {
        }

        /// <summary>
        /// Plain get/set pairs with no validation. Setting a value only changes what
        /// GetSchemaObject later writes out; nothing is sent to the server from here.
        /// </summary>
        public string Name {
            get {
                return _name;
            }

            set {
                _name = value;
            }
        }

        /// <summary>
        /// Setting null clears the value, and GetSchemaObject then marks isEnabled as unspecified.
        /// </summary>
        public Nullable<bool> IsEnabled {
            get {
                return _isEnabled;
            }

            set {
                _isEnabled = value;
            }
        }

        public Nullable<bool> IsDeleted {
            get {
                return _isDeleted;
            }

            set {
                _isDeleted = value;
            }
        }

        public Nullable<int> VcpuRatingMhz {
            get {
                return _vcpuRatingMhz;
            }

            set {
                _vcpuRatingMhz = value;
            }
        }

        /// <summary>
        /// Values set here are written back without any range or consistency check, so a negative
        /// figure, or a used amount above the limit, passes straight into the schema object.
        /// </summary>
        public Nullable<long> CpuAllocationMhz {
            get {
                return _cpuAllocationMhz;
            }

            set {
                _cpuAllocationMhz = value;
            }
        }

        public Nullable<long> CpuLimitMhz {
            get {
                return _cpuLimitMhz;
            }

            set {
                _cpuLimitMhz = value;
            }
        }

        public Nullable<long> CpuUsedMhz {
            get {
                return _cpuUsedMhz;
            }

            set {
                _cpuUsedMhz = value;
            }
        }

        public Nullable<long> MemoryAllocationMB {
            get {
                return _memoryAllocationMB;
            }

            set {
                _memoryAllocationMB = value;
            }
        }

        public Nullable<long> MemoryLimitMB {
            get {
                return _memoryLimitMB;
            }

            set {
                _memoryLimitMB = value;
            }
        }

        public Nullable<long> MemoryUsedMB {
            get {
                return _memoryUsedMB;
            }

            set {
                _memoryUsedMB = value;
            }
        }

        public Nullable<long> StorageAllocationMB {
            get {
                return _storageAllocationMB;
            }

            set {
                _storageAllocationMB = value;
            }
        }

        public Nullable<long> StorageLimitMB {
            get {
                return _storageLimitMB;
            }

            set {
                _storageLimitMB = value;
            }
        }

        public Nullable<long> StorageUsedMB {
            get {
                return _storageUsedMB;
            }

            set {
                _storageUsedMB = value;
            }
        }

        public Nullable<int> NumberOfDatastores {
            get {
                return _numberOfDatastores;
            }

            set {
                _numberOfDatastores = value;
            }
        }

        public Nullable<int> NumberOfVdcs {
            get {
                return _numberOfVdcs;
            }

            set {
                _numberOfVdcs = value;
            }
        }

        public Nullable<bool> IsBusy {
            get {
                return _isBusy;
            }

            set {
                _isBusy = value;
            }
        }

        public string Status {
            get {
                return _status;
            }

            set {
                _status = value;
            }
        }

        /// <summary>
        /// Builds a new schema object on each call, so later changes to that object do not flow
        /// back into this record. Fields are copied in no meaningful order, since every assignment
        /// is independent of the others.
        /// </summary>
        internal override object GetSchemaObject() {
            QueryResultVELLATROProviderVdcRecordType schemaObject = new QueryResultVELLATROProviderVdcRecordType();
            // Loop counter for the Link conversion at the end.
            int index;
            // Every nullable follows the same pattern. A value sets the field and sets its
            // Specified flag to true; null sets only the flag to false and leaves the field at the
            // schema type's default. For example, CpuAllocationMhz 2000 gives cpuAllocationMhz
            // 2000 with the flag true, while null gives the flag false.
            if (CpuAllocationMhz.HasValue) {
                schemaObject.cpuAllocationMhz = CpuAllocationMhz.Value;
                schemaObject.cpuAllocationMhzSpecified = true;
            }
            else {
                schemaObject.cpuAllocationMhzSpecified = false;
            }

            // Strings have no Specified flag and are copied as they are, null included.
            schemaObject.status = Status;
            if (MemoryLimitMB.HasValue) {
                schemaObject.memoryLimitMB = MemoryLimitMB.Value;
                schemaObject.memoryLimitMBSpecified = true;
            }
            else {
                schemaObject.memoryLimitMBSpecified = false;
            }

            if (NumberOfDatastores.HasValue) {
                schemaObject.numberOfDatastores = NumberOfDatastores.Value;
                schemaObject.numberOfDatastoresSpecified = true;
            }
            else {
                schemaObject.numberOfDatastoresSpecified = false;
            }

            if (IsBusy.HasValue) {
                schemaObject.isBusy = IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else {
                schemaObject.isBusySpecified = false;
            }

            // Type, Id, Href and AnyAttr come from the inherited record state, not from fields of
            // this class.
            schemaObject.type = Type;
            if (IsDeleted.HasValue) {
                schemaObject.isDeleted = IsDeleted.Value;
                schemaObject.isDeletedSpecified = true;
            }
            else {
                schemaObject.isDeletedSpecified = false;
            }

            if (StorageUsedMB.HasValue) {
                schemaObject.storageUsedMB = StorageUsedMB.Value;
                schemaObject.storageUsedMBSpecified = true;
            }
            else {
                schemaObject.storageUsedMBSpecified = false;
            }

            if (MemoryUsedMB.HasValue) {
                schemaObject.memoryUsedMB = MemoryUsedMB.Value;
                schemaObject.memoryUsedMBSpecified = true;
            }
            else {
                schemaObject.memoryUsedMBSpecified = false;
            }

            schemaObject.AnyAttr = AnyAttr;
            if (IsEnabled.HasValue) {
                schemaObject.isEnabled = IsEnabled.Value;
                schemaObject.isEnabledSpecified = true;
            }
            else {
                schemaObject.isEnabledSpecified = false;
            }

            schemaObject.id = Id;
            if (StorageLimitMB.HasValue) {
                schemaObject.storageLimitMB = StorageLimitMB.Value;
                schemaObject.storageLimitMBSpecified = true;
            }
            else {
                schemaObject.storageLimitMBSpecified = false;
            }

            schemaObject.name = Name;
            if (CpuUsedMhz.HasValue) {
                schemaObject.cpuUsedMhz = CpuUsedMhz.Value;
                schemaObject.cpuUsedMhzSpecified = true;
            }
            else {
                schemaObject.cpuUsedMhzSpecified = false;
            }

            if (VcpuRatingMhz.HasValue) {
                schemaObject.vcpuRatingMhz = VcpuRatingMhz.Value;
                schemaObject.vcpuRatingMhzSpecified = true;
            }
            else {
                schemaObject.vcpuRatingMhzSpecified = false;
            }

            if (NumberOfVdcs.HasValue) {
                schemaObject.numberOfVdcs = NumberOfVdcs.Value;
                schemaObject.numberOfVdcsSpecified = true;
            }
            else {
                schemaObject.numberOfVdcsSpecified = false;
            }

            schemaObject.href = Href;
            if (CpuLimitMhz.HasValue) {
                schemaObject.cpuLimitMhz = CpuLimitMhz.Value;
                schemaObject.cpuLimitMhzSpecified = true;
            }
            else {
                schemaObject.cpuLimitMhzSpecified = false;
            }

            if (StorageAllocationMB.HasValue) {
                schemaObject.storageAllocationMB = StorageAllocationMB.Value;
                schemaObject.storageAllocationMBSpecified = true;
            }
            else {
                schemaObject.storageAllocationMBSpecified = false;
            }

            if (MemoryAllocationMB.HasValue) {
                schemaObject.memoryAllocationMB = MemoryAllocationMB.Value;
                schemaObject.memoryAllocationMBSpecified = true;
            }
            else {
                schemaObject.memoryAllocationMBSpecified = false;
            }

            // A null Link array leaves the schema's Link unset. Otherwise each link is converted
            // by its own GetSchemaObject into a new array of the same length, so an empty array
            // stays empty.
            if (Link != null) {
                schemaObject.Link = new LinkType[Link.Length];
                for (index = 0; index < Link.Length; index++) {
                    schemaObject.Link[index] = (LinkType)Link[index].GetSchemaObject();
                }
            }

            return schemaObject;
        }
    }
}

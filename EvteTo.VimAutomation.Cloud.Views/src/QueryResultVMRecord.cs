/*
 * Holds one VM row from a query result as nullable and string properties, and converts it to and
 * from its schema type. PopulateFromSchemaObject copies strings directly, copies each optional
 * number or flag only when the schema marks it specified, and then calls the AfterUpdateFromServer
 * hook; the internal constructor runs it once after the base constructor. GetSchemaObject reverses
 * the mapping into a new schema object. It sets each Specified flag from whether the matching
 * property holds a value, and adds the inherited id, href, type, AnyAttr and converted links.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views {
    /// <summary>
    /// Strings such as name, container and vdc have no presence flag, so null is their only way to
    /// mark a value absent; the nullable fields pair with a Specified flag in the schema type.
    /// </summary>
    public class QueryResultVMRecord : QueryResultRecord {
        private string _name;

        /// <summary>
        /// Stored and copied independently of _container; nothing here keeps the two consistent.
        /// </summary>
        private string _containerName;

        private string _container;

        private string _vdc;

        private Nullable<bool> _isVAppTemplate;

        private Nullable<bool> _isDeleted;

        private string _guestOs;

        /// <summary>
        /// Kept as int and assigned from the schema without a cast, as is _memoryMB.
        /// </summary>
        private Nullable<int> _numberOfCpus;

        private Nullable<int> _memoryMB;

        private string _status;

        private Nullable<bool> _isBusy;

        private Nullable<bool> _isDeployed;

        private Nullable<bool> _isPublished;

        private string _catalogName;

        private Nullable<int> _hardwareVersion;

        private Nullable<bool> _isInMaintenanceMode;

        /// <summary>
        /// Builds a record already filled from server data, for use inside the library; the base
        /// constructor receives the schema object first.
        /// </summary>
        internal QueryResultVMRecord(QueryResultVMRecordType schemaObject, CloudClient client)
            : base(schemaObject, client) {
            // The override below repeats the base populate step, so inherited and own fields are
            // both set by the end of construction.
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Can run again on an existing record. An optional field keeps its earlier value when the
        /// new schema object does not specify it, while strings are always overwritten, so a null
        /// containerName clears the previous one.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client) {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // Throws InvalidCastException if a schema object of another type is passed.
            QueryResultVMRecordType schemaObject = (QueryResultVMRecordType)schemaObjectData;
            // The four string fields are copied directly, null included.
            _name = schemaObject.name;
            _containerName = schemaObject.containerName;
            _container = schemaObject.container;
            _vdc = schemaObject.vdc;
            // Only the Specified flag says whether isVAppTemplate was sent; the bool alone would
            // read false when absent.
            if (schemaObject.isVAppTemplateSpecified) {
                _isVAppTemplate = schemaObject.isVAppTemplate;
            }
            if (schemaObject.isDeletedSpecified) {
                _isDeleted = schemaObject.isDeleted;
            }
            _guestOs = schemaObject.guestOs;
            // With numberOfCpusSpecified false, NumberOfCpus stays null on a new record, or keeps
            // its old value on a refreshed one, even if numberOfCpus holds 0.
            if (schemaObject.numberOfCpusSpecified) {
                _numberOfCpus = schemaObject.numberOfCpus;
            }
            if (schemaObject.memoryMBSpecified) {
                _memoryMB = schemaObject.memoryMB;
            }
            _status = schemaObject.status;
            if (schemaObject.isBusySpecified) {
                _isBusy = schemaObject.isBusy;
            }
            if (schemaObject.isDeployedSpecified) {
                _isDeployed = schemaObject.isDeployed;
            }
            if (schemaObject.isPublishedSpecified) {
                _isPublished = schemaObject.isPublished;
            }
            _catalogName = schemaObject.catalogName;
            if (schemaObject.hardwareVersionSpecified) {
                _hardwareVersion = schemaObject.hardwareVersion;
            }
            if (schemaObject.isInMaintenanceModeSpecified) {
                _isInMaintenanceMode = schemaObject.isInMaintenanceMode;
            }
            // Runs after every field is copied, so the hook sees the complete refreshed record.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Leaves every field null; each optional value is then written out as unspecified until it
        /// is set.
        /// </summary>
        public QueryResultVMRecord() {
        }

        /// <summary>
        /// Plain get/set pairs with no validation; changes only affect what GetSchemaObject later
        /// produces.
        /// </summary>
        public string Name {
            get {
                return _name;
            }

            set {
                _name = value;
            }
        }

        public string ContainerName {
            get {
                return _containerName;
            }

            set {
                _containerName = value;
            }
        }

        public string Container {
            get {
                return _container;
            }

            set {
                _container = value;
            }
        }

        public string Vdc {
            get {
                return _vdc;
            }

            set {
                _vdc = value;
            }
        }

        public Nullable<bool> IsVAppTemplate {
            get {
                return _isVAppTemplate;
            }

            set {
                _isVAppTemplate = value;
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

        public string GuestOs {
            get {
                return _guestOs;
            }

            set {
                _guestOs = value;
            }
        }

        /// <summary>
        /// No check that the count is positive; 0 or a negative value is written out as specified.
        /// </summary>
        public Nullable<int> NumberOfCpus {
            get {
                return _numberOfCpus;
            }

            set {
                _numberOfCpus = value;
            }
        }

        public Nullable<int> MemoryMB {
            get {
                return _memoryMB;
            }

            set {
                _memoryMB = value;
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

        public Nullable<bool> IsBusy {
            get {
                return _isBusy;
            }

            set {
                _isBusy = value;
            }
        }

        public Nullable<bool> IsDeployed {
            get {
                return _isDeployed;
            }

            set {
                _isDeployed = value;
            }
        }

        public Nullable<bool> IsPublished {
            get {
                return _isPublished;
            }

            set {
                _isPublished = value;
            }
        }

        public string CatalogName {
            get {
                return _catalogName;
            }

            set {
                _catalogName = value;
            }
        }

        public Nullable<int> HardwareVersion {
            get {
                return _hardwareVersion;
            }

            set {
                _hardwareVersion = value;
            }
        }

        public Nullable<bool> IsInMaintenanceMode {
            get {
                return _isInMaintenanceMode;
            }

            set {
                _isInMaintenanceMode = value;
            }
        }

        /// <summary>
        /// Creates a new schema object on each call; assignments are independent, so their order
        /// does not matter.
        /// </summary>
        internal override object GetSchemaObject() {
            QueryResultVMRecordType schemaObject = new QueryResultVMRecordType();
            // Loop counter for the Link conversion at the end.
            int index;
            // Same pattern for every nullable. A value sets the field and its flag to true; null
            // sets only the flag to false. For example, IsInMaintenanceMode false still writes
            // false with the flag true, which differs from null.
            if (IsInMaintenanceMode.HasValue) {
                schemaObject.isInMaintenanceMode = IsInMaintenanceMode.Value;
                schemaObject.isInMaintenanceModeSpecified = true;
            }
            else {
                schemaObject.isInMaintenanceModeSpecified = false;
            }

            schemaObject.status = Status;
            if (IsPublished.HasValue) {
                schemaObject.isPublished = IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else {
                schemaObject.isPublishedSpecified = false;
            }

            if (IsBusy.HasValue) {
                schemaObject.isBusy = IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else {
                schemaObject.isBusySpecified = false;
            }

            if (IsVAppTemplate.HasValue) {
                schemaObject.isVAppTemplate = IsVAppTemplate.Value;
                schemaObject.isVAppTemplateSpecified = true;
            }
            else {
                schemaObject.isVAppTemplateSpecified = false;
            }

            schemaObject.type = Type;
            if (IsDeleted.HasValue) {
                schemaObject.isDeleted = IsDeleted.Value;
                schemaObject.isDeletedSpecified = true;
            }
            else {
                schemaObject.isDeletedSpecified = false;
            }

            if (IsDeployed.HasValue) {
                schemaObject.isDeployed = IsDeployed.Value;
                schemaObject.isDeployedSpecified = true;
            }
            else {
                schemaObject.isDeployedSpecified = false;
            }

            // Inherited AnyAttr and Id, and the string properties, are copied as they are; null
            // strings stay null in the schema object.
            schemaObject.AnyAttr = AnyAttr;
            schemaObject.id = Id;
            schemaObject.vdc = Vdc;
            schemaObject.catalogName = CatalogName;
            schemaObject.container = Container;
            schemaObject.name = Name;
            schemaObject.containerName = ContainerName;
            if (MemoryMB.HasValue) {
                schemaObject.memoryMB = MemoryMB.Value;
                schemaObject.memoryMBSpecified = true;
            }
            else {
                schemaObject.memoryMBSpecified = false;
            }

            schemaObject.guestOs = GuestOs;
            if (NumberOfCpus.HasValue) {
                schemaObject.numberOfCpus = NumberOfCpus.Value;
                schemaObject.numberOfCpusSpecified = true;
            }
            else {
                schemaObject.numberOfCpusSpecified = false;
            }

            schemaObject.href = Href;
            if (HardwareVersion.HasValue) {
                schemaObject.hardwareVersion = HardwareVersion.Value;
                schemaObject.hardwareVersionSpecified = true;
            }
            else {
                schemaObject.hardwareVersionSpecified = false;
            }

            // A null Link array leaves the schema's Link unset; otherwise each link converts
            // itself into a new array of equal length.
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

using System;
using System.Xml;
using schema = EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// AdminVApp Query Result record. 
    /// <para /> 
    /// This is a SYSTEM administrator specific build of vCloud API Class &quot;AdminVappQueryResultRecord&quot;, 
    /// which represents information about a given vApp.
    /// </summary>
    /// <remarks>
    /// These query results may provide a very convenient way to discover cloud status from a system administrator perspective. 
    /// Such queries are particularly useful when there are a large number of entities in the system. 
    /// You can execute a query using any of the metadata fields that can be specified as sort or filter criteria. 
    /// Typically, the sort and filter fields are those that have corresponding columns within the search results.
    /// </remarks>
    public class QueryResultAdminVAppRecord : QueryResultRecord
    {
        /// <summary>
        /// The base constructor runs first, then the vApp fields are filled from the same schema
        /// object.
        /// </summary>
        internal QueryResultAdminVAppRecord(schema.QueryResultAdminVAppRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        /// <summary>
        /// Copies the vApp fields from the server record. Numbers, booleans and the creation date
        /// are read only when their Specified flag is set.
        /// </summary>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // Base fields are filled before the vApp fields.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            // A direct cast, so any other schema type throws InvalidCastException.
            schema.QueryResultAdminVAppRecordType schemaObject = (schema.QueryResultAdminVAppRecordType) schemaObjectData;

            _name = schemaObject.name;
            _org = schemaObject.org;
            _vdc = schemaObject.vdc;
            _vdcName = schemaObject.vdcName;
            // When a flag is not specified, the existing value is kept. A new record stays null,
            // but a refreshed record may keep a value from an earlier response.
            if (schemaObject.isVdcEnabledSpecified)
            {
                _isVdcEnabled = schemaObject.isVdcEnabled;
            }
            if (schemaObject.isEnabledSpecified)
            {
                _isEnabled = schemaObject.isEnabled;
            }
            if (schemaObject.isBusySpecified)
            {
                _isBusy = schemaObject.isBusy;
            }
            if (schemaObject.creationDateSpecified)
            {
                _creationDate = schemaObject.creationDate;
            }
            _status = schemaObject.status;
            _ownerName = schemaObject.ownerName;
            // StorageKB is a long while the other counts are int, so large storage totals in
            // kilobytes fit without overflow.
            if (schemaObject.storageKBSpecified)
            {
                _storageKB = schemaObject.storageKB;
            }
            if (schemaObject.numberOfVMsSpecified)
            {
                _numberOfVMs = schemaObject.numberOfVMs;
            }
            if (schemaObject.cpuAllocationMhzSpecified)
            {
                _cpuAllocationMhz = schemaObject.cpuAllocationMhz;
            }
            if (schemaObject.memoryAllocationMBSpecified)
            {
                _memoryAllocationMB = schemaObject.memoryAllocationMB;
            }
            if (schemaObject.isDeployedSpecified)
            {
                _isDeployed = schemaObject.isDeployed;
            }
            if (schemaObject.isInMaintenanceModeSpecified)
            {
                _isInMaintenanceMode = schemaObject.isInMaintenanceMode;
            }

            // Called last, after all fields are copied.
            AfterUpdateFromServer();
        }

        /// <summary>
        /// Create a new, empty Adminrecord.
        /// This is useful for sending to Query for sorting and filtering.
        /// </summary>
        public QueryResultAdminVAppRecord()
        {
        }

        /// <summary>
        /// System name of the vApp.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// System name of the organization that the vApp belongs to.
        /// </summary>
        public string Org
        {
            get { return _org; }
            set { _org = value; }
        }

        /// <summary>
        /// URI of the virtual datacenter that contains the vApp.
        /// </summary>
        public string Vdc
        {
            get { return _vdc; }
            set { _vdc = value; }
        }

        /// <summary>
        /// Name of the virtual datacenter that contains the vApp.
        /// </summary>
        public string VdcName
        {
            get { return _vdcName; }
            set { _vdcName = value; }
        }

        /// <summary>
        /// Determines whether or not the virtual datacenter is enabled for instantiation and other operations.
        /// </summary>
        public Nullable<bool> IsVdcEnabled
        {
            get { return _isVdcEnabled;}
            set { _isVdcEnabled = value; }
        }

        /// <summary>
        /// Determine whether or not the vApp is enabled for instantiation and other operations.
        /// </summary>
        public Nullable<bool> IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        /// <summary>
        /// Determine whether or not the vApp is currently in the process of being created or modified.
        /// </summary>
        public Nullable<bool> IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }

        /// <summary>
        /// The creation date of the vApp.
        /// </summary>
        public Nullable<DateTime> CreationDate
        {
            get { return _creationDate; }
            set { _creationDate = value; }
        }

        /// <summary>
        /// Description of vApp status 
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// The name of the user who created the vApp
        /// </summary>
        public string OwnerName
        {
            get { return _ownerName; }
            set { _ownerName = value; }
        }

        /// <summary>
        /// The amount of storage (in Kilobytes) allocated for VMs in vApps
        /// </summary>
        public Nullable<long> StorageKB
        {
            get { return _storageKB; }
            set { _storageKB = value; }
        }
       
        /// <summary>
        /// the number of VMs contained in the vApp.
        /// </summary>
        public Nullable<int> NumberOfVMs
        {
            get { return _numberOfVMs; }
            set { _numberOfVMs = value; }
        }

        /// <summary>
        /// The actual amount of processing power (in Mhz) allocated for this vApp.
        /// </summary>
        public Nullable<int> CpuAllocationMhz
        {
            get { return _cpuAllocationMhz; }
            set { _cpuAllocationMhz = value; }
        }

        /// <summary>
        /// The actual amount of memory (in megabytes) allocated for this vApp.
        /// </summary>
        public Nullable<int> MemoryAllocationMB
        {
            get { return _memoryAllocationMB; }
            set { _memoryAllocationMB = value; }
        }

        /// <summary>
        /// Whether the vApp is currently deployed.
        /// </summary>
        public Nullable<bool> IsDeployed
        {
            get { return _isDeployed; }
            set { _isDeployed = value; }
        }

        /// <summary>
        /// Whether the vApp is currently in maintenance mode.
        /// </summary>
        public Nullable<bool> IsInMaintenanceMode
        {
            get { return _isInMaintenanceMode; }
            set { _isInMaintenanceMode = value; }
        }
        /// <summary>
        /// Converts the record into the schema type. Every nullable value sets its Specified flag,
        /// so null values are left out of a filter instead of being sent as 0, false or DateTime's
        /// default value.
        /// </summary>
        internal override object GetSchemaObject()
        {
            schema.QueryResultAdminVAppRecordType schemaRecord =
                new schema.QueryResultAdminVAppRecordType();
           
            schemaRecord.ownerName = OwnerName;
            if (IsInMaintenanceMode != null)
            {
                schemaRecord.isInMaintenanceMode = IsInMaintenanceMode.Value;
                schemaRecord.isInMaintenanceModeSpecified = true;
            }
            else
            {
                schemaRecord.isInMaintenanceModeSpecified = false;
            }

            if (CpuAllocationMhz != null)
            {
                schemaRecord.cpuAllocationMhz = CpuAllocationMhz.Value;
                schemaRecord.cpuAllocationMhzSpecified = true;
            }
            else
            {
                schemaRecord.cpuAllocationMhzSpecified = false;
            }

            schemaRecord.status = Status;
            schemaRecord.vdcName = VdcName;

            if (IsBusy != null)
            {
                schemaRecord.isBusy = IsBusy.Value;
                schemaRecord.isBusySpecified = true;
            }
            else
            {
                schemaRecord.isBusySpecified = false;
            }

            if (NumberOfVMs != null)
            {
                schemaRecord.numberOfVMs = NumberOfVMs.Value;
                schemaRecord.numberOfVMsSpecified = true;
            }
            else
            {
                schemaRecord.numberOfVMsSpecified = false;
            }

            schemaRecord.type = Type;
            schemaRecord.org = this.Org;

            if (IsDeployed != null)
            {
                schemaRecord.isDeployed = IsDeployed.Value;
                schemaRecord.isDeployedSpecified = true;
            }
            else
            {
                schemaRecord.isDeployedSpecified = false;
            }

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

            if (IsVdcEnabled != null)
            {
                schemaRecord.isVdcEnabled = IsVdcEnabled.Value;
                schemaRecord.isVdcEnabledSpecified = true;
            }
            else
            {
                schemaRecord.isVdcEnabledSpecified = false;
            }

            schemaRecord.vdc = this.Vdc;

            if (CreationDate != null)
            {
                schemaRecord.creationDate = CreationDate.Value;
                schemaRecord.creationDateSpecified = true;
            }
            else
            {
                schemaRecord.creationDateSpecified = false;
            }

            // A null StorageKB clears storageKBSpecified, so the long default of 0 is never sent
            // as a real size.
            if (StorageKB != null)
            {
                schemaRecord.storageKB = StorageKB.Value;
                schemaRecord.storageKBSpecified = true;
            }
            else
            {
                schemaRecord.storageKBSpecified = false;
            }

            schemaRecord.name = Name;
            schemaRecord.href = Href;

            if (MemoryAllocationMB != null)
            {
                schemaRecord.memoryAllocationMB = MemoryAllocationMB.Value;
                schemaRecord.memoryAllocationMBSpecified = true;
            }
            else
            {
                schemaRecord.memoryAllocationMBSpecified = false;
            }

            // Links are converted one by one into an array of the same length. A null Link leaves
            // the schema Link null.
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

        #region Private members ...

        private string _name;
        private string _org;
        private string _vdc;
        private string _vdcName;
        private Nullable<bool> _isVdcEnabled;
        private Nullable<bool> _isEnabled;
        private Nullable<bool> _isBusy;
        private Nullable<DateTime> _creationDate;
        private string _status;
        private string _ownerName;
        private Nullable<long> _storageKB;
        private Nullable<int> _numberOfVMs;
        private Nullable<int> _cpuAllocationMhz;
        private Nullable<int> _memoryAllocationMB;
        private Nullable<bool> _isDeployed;
        private Nullable<bool> _isInMaintenanceMode;
        #endregion
    }       
}

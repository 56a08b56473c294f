/*
 * Converts one admin VDC query result between the schema type QueryResultAdminVdcRecordType and a
 * view object with settable properties. Construction from a schema object runs the base
 * constructor and then PopulateFromSchemaObject, which runs the base populate step, copies the
 * resource figures, counts, flags and strings declared here and finishes with
 * AfterUpdateFromServer. GetSchemaObject builds a new schema object from the properties and adds
 * the inherited Type, Id, Href, AnyAttr and Link. The fifteen nullable properties each travel with
 * a Specified flag, so a value that was not specified stays distinct from zero or false in both
 * directions.
 */
using System; 
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// The CPU, memory and storage figures are Nullable&lt;long&gt;, the vApp, media and template
    /// counts are Nullable&lt;int&gt;, and the flags are Nullable&lt;bool&gt;. Each matches the
    /// schema field it is copied to and from.
    /// </summary>
    public class QueryResultAdminVdcRecord : QueryResultRecord
    {
        /// <summary>
        /// Once the base constructor has run, this class's override of PopulateFromSchemaObject
        /// fills the record from the same schema object before it is returned.
        /// </summary>
        internal QueryResultAdminVdcRecord(QueryResultAdminVdcRecordType schemaObject, 
           CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, 
            CloudClient client)
        {
            // The base class reads its part of the schema object first, and then the VDC fields
            // below are copied.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            // Any schema type other than QueryResultAdminVdcRecordType makes this explicit cast
            // throw InvalidCastException.
            QueryResultAdminVdcRecordType schemaObject = (QueryResultAdminVdcRecordType)schemaObjectData;

            // Strings are copied directly, so a null name in the schema object replaces the name
            // held before.
            this._name = schemaObject.name;
            // A guarded field is assigned only when its Specified flag is true. When the flag is
            // false the field keeps its previous value, which is null on a new record.
            if(schemaObject.isEnabledSpecified)
            {
                this._isEnabled = schemaObject.isEnabled;
            }
            // The allocation, limit and used figures are copied independently, with no check
            // relating them to one another. Example: cpuUsedMhz = 5000 with cpuLimitMhz = 4000,
            // both specified, gives CpuUsedMhz = 5000 and CpuLimitMhz = 4000 unchanged.
            if(schemaObject.cpuAllocationMhzSpecified)
            {
                this._cpuAllocationMhz = schemaObject.cpuAllocationMhz;
            }
            if(schemaObject.cpuLimitMhzSpecified)
            {
                this._cpuLimitMhz = schemaObject.cpuLimitMhz;
            }
            if(schemaObject.cpuUsedMhzSpecified)
            {
                this._cpuUsedMhz = schemaObject.cpuUsedMhz;
            }
            // Memory follows the same three-part pattern as CPU. Each part has its own flag, so
            // the limit can be set while the used figure stays null.
            if(schemaObject.memoryAllocationMBSpecified)
            {
                this._memoryAllocationMB = schemaObject.memoryAllocationMB;
            }
            if(schemaObject.memoryLimitMBSpecified)
            {
                this._memoryLimitMB = schemaObject.memoryLimitMB;
            }
            if(schemaObject.memoryUsedMBSpecified)
            {
                this._memoryUsedMB = schemaObject.memoryUsedMB;
            }
            // The storage figures are Nullable<long> like the others, so values above the int
            // range are copied without loss.
            if(schemaObject.storageAllocationMBSpecified)
            {
                this._storageAllocationMB = schemaObject.storageAllocationMB;
            }
            if(schemaObject.storageLimitMBSpecified)
            {
                this._storageLimitMB = schemaObject.storageLimitMB;
            }
            if(schemaObject.storageUsedMBSpecified)
            {
                this._storageUsedMB = schemaObject.storageUsedMB;
            }
            // Provider VDC and org come as separate name and reference strings, each copied on its
            // own, and nothing here checks that a pair belongs together.
            this._providerVdcName = schemaObject.providerVdcName;
            this._providerVdc = schemaObject.providerVdc;
            this._orgName = schemaObject.orgName;
            this._org = schemaObject.org;
            // Example: numberOfVAppsSpecified = true with numberOfVApps = 0 gives NumberOfVApps =
            // 0, but with the flag false the property stays null, so an empty VDC and a count that
            // was not specified remain distinguishable.
            if(schemaObject.numberOfVAppsSpecified)
            {
                this._numberOfVApps = schemaObject.numberOfVApps;
            }
            if(schemaObject.numberOfMediaSpecified)
            {
                this._numberOfMedia = schemaObject.numberOfMedia;
            }
            if(schemaObject.numberOfVAppTemplatesSpecified)
            {
                this._numberOfVAppTemplates = schemaObject.numberOfVAppTemplates;
            }
            // Both flags keep three states here: null when not specified, or true or false as
            // copied.
            if(schemaObject.isSystemVdcSpecified)
            {
                this._isSystemVdc = schemaObject.isSystemVdc;
            }
            if(schemaObject.isBusySpecified)
            {
                this._isBusy = schemaObject.isBusy;
            }
            // Status and networkPool are plain strings, copied whether or not they are null.
            this._status = schemaObject.status;
            this._networkPool = schemaObject.networkPool;

            // This call comes after all fifteen guarded fields and seven strings of this class
            // have been assigned.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates an empty record. Every nullable property starts null, so until it is set
        /// GetSchemaObject marks each one as not specified.
        /// </summary>
        public QueryResultAdminVdcRecord()
        {
        }

        /// <summary>
        /// Builds a new QueryResultAdminVdcRecordType on every call from the current property
        /// values, covering all fifteen nullable properties and seven strings of this class as well
        /// as the inherited members.
        /// </summary>
        internal override Object GetSchemaObject()
        {
            QueryResultAdminVdcRecordType schemaObject =     
                new QueryResultAdminVdcRecordType();

            // The nullable pattern repeats for every figure: with HasValue it copies the value and
            // sets the Specified flag, and without a value it clears the flag only. Example:
            // NumberOfVAppTemplates = 3 gives numberOfVAppTemplates = 3 and
            // numberOfVAppTemplatesSpecified = true.
            if(this.NumberOfVAppTemplates.HasValue)
            {
                schemaObject.numberOfVAppTemplates = this.NumberOfVAppTemplates.Value;
                schemaObject.numberOfVAppTemplatesSpecified = true;
            }
            else
            {
                schemaObject.numberOfVAppTemplatesSpecified = false;
            }
            // Example: MemoryLimitMB = null gives memoryLimitMBSpecified = false, and
            // memoryLimitMB is left unassigned on the new object.
            if(this.MemoryLimitMB.HasValue)
            {
                schemaObject.memoryLimitMB = this.MemoryLimitMB.Value;
                schemaObject.memoryLimitMBSpecified = true;
            }
            else
            {
                schemaObject.memoryLimitMBSpecified = false;
            }
            if(this.IsBusy.HasValue)
            {
                schemaObject.isBusy = this.IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else
            {
                schemaObject.isBusySpecified = false;
            }
            schemaObject.networkPool = this.NetworkPool;
            // Type, Id, Href, AnyAttr and Link come from the base class and are not assigned by
            // this class's populate step.
            schemaObject.type = this.Type;
            schemaObject.org = this.Org;
            if(this.MemoryUsedMB.HasValue)
            {
                schemaObject.memoryUsedMB = this.MemoryUsedMB.Value;
                schemaObject.memoryUsedMBSpecified = true;
            }
            else
            {
                schemaObject.memoryUsedMBSpecified = false;
            }
            if(this.StorageUsedMB.HasValue)
            {
                schemaObject.storageUsedMB = this.StorageUsedMB.Value;
                schemaObject.storageUsedMBSpecified = true;
            }
            else
            {
                schemaObject.storageUsedMBSpecified = false;
            }
            schemaObject.id = this.Id;
            if(this.NumberOfMedia.HasValue)
            {
                schemaObject.numberOfMedia = this.NumberOfMedia.Value;
                schemaObject.numberOfMediaSpecified = true;
            }
            else
            {
                schemaObject.numberOfMediaSpecified = false;
            }
            if(this.IsSystemVdc.HasValue)
            {
                schemaObject.isSystemVdc = this.IsSystemVdc.Value;
                schemaObject.isSystemVdcSpecified = true;
            }
            else
            {
                schemaObject.isSystemVdcSpecified = false;
            }
            // Example: CpuUsedMhz = 1200 gives cpuUsedMhz = 1200 and cpuUsedMhzSpecified = true,
            // with no conversion between units.
            if(this.CpuUsedMhz.HasValue)
            {
                schemaObject.cpuUsedMhz = this.CpuUsedMhz.Value;
                schemaObject.cpuUsedMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuUsedMhzSpecified = false;
            }
            schemaObject.name = this.Name;
            schemaObject.href = this.Href;
            if(this.StorageAllocationMB.HasValue)
            {
                schemaObject.storageAllocationMB = this.StorageAllocationMB.Value;
                schemaObject.storageAllocationMBSpecified = true;
            }
            else
            {
                schemaObject.storageAllocationMBSpecified = false;
            }
            if(this.MemoryAllocationMB.HasValue)
            {
                schemaObject.memoryAllocationMB = this.MemoryAllocationMB.Value;
                schemaObject.memoryAllocationMBSpecified = true;
            }
            else
            {
                schemaObject.memoryAllocationMBSpecified = false;
            }
            if(this.CpuAllocationMhz.HasValue)
            {
                schemaObject.cpuAllocationMhz = this.CpuAllocationMhz.Value;
                schemaObject.cpuAllocationMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuAllocationMhzSpecified = false;
            }
            schemaObject.status = this.Status;
            schemaObject.providerVdc = this.ProviderVdc;
            schemaObject.orgName = this.OrgName;
            if(this.IsEnabled.HasValue)
            {
                schemaObject.isEnabled = this.IsEnabled.Value;
                schemaObject.isEnabledSpecified = true;
            }
            else
            {
                schemaObject.isEnabledSpecified = false;
            }
            // The array cast requires AnyAttr to be an XmlAttribute[] or null. Any other runtime
            // type throws InvalidCastException.
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            if(this.StorageLimitMB.HasValue)
            {
                schemaObject.storageLimitMB = this.StorageLimitMB.Value;
                schemaObject.storageLimitMBSpecified = true;
            }
            else
            {
                schemaObject.storageLimitMBSpecified = false;
            }
            schemaObject.providerVdcName = this.ProviderVdcName;
            if(this.CpuLimitMhz.HasValue)
            {
                schemaObject.cpuLimitMhz = this.CpuLimitMhz.Value;
                schemaObject.cpuLimitMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuLimitMhzSpecified = false;
            }
            if(this.NumberOfVApps.HasValue)
            {
                schemaObject.numberOfVApps = this.NumberOfVApps.Value;
                schemaObject.numberOfVAppsSpecified = true;
            }
            else
            {
                schemaObject.numberOfVAppsSpecified = false;
            }
            // The links are converted element by element with each one's GetSchemaObject, keeping
            // length and order. A null Link array is skipped, so schemaObject.Link is not
            // assigned.
            if (this.Link != null)
            {
                schemaObject.Link = new LinkType[this.Link.Length];
                for (int i = 0; i < this.Link.Length; i++)
                {
                    schemaObject.Link[i] = (LinkType)this.Link[i].GetSchemaObject();
                }
            }
            return (Object)schemaObject;
        }


        private String _name;
        public String Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        private Nullable<bool> _isEnabled;
        public Nullable<bool> IsEnabled
        {
            get { return this._isEnabled; }
            set { this._isEnabled = value; }
        }

        /// <summary>
        /// Null when cpuAllocationMhzSpecified was false. Otherwise it holds the number copied
        /// without conversion.
        /// </summary>
        private Nullable<long> _cpuAllocationMhz;
        public Nullable<long> CpuAllocationMhz
        {
            get { return this._cpuAllocationMhz; }
            set { this._cpuAllocationMhz = value; }
        }

        private Nullable<long> _cpuLimitMhz;
        public Nullable<long> CpuLimitMhz
        {
            get { return this._cpuLimitMhz; }
            set { this._cpuLimitMhz = value; }
        }

        private Nullable<long> _cpuUsedMhz;
        public Nullable<long> CpuUsedMhz
        {
            get { return this._cpuUsedMhz; }
            set { this._cpuUsedMhz = value; }
        }

        private Nullable<long> _memoryAllocationMB;
        public Nullable<long> MemoryAllocationMB
        {
            get { return this._memoryAllocationMB; }
            set { this._memoryAllocationMB = value; }
        }

        private Nullable<long> _memoryLimitMB;
        public Nullable<long> MemoryLimitMB
        {
            get { return this._memoryLimitMB; }
            set { this._memoryLimitMB = value; }
        }

        private Nullable<long> _memoryUsedMB;
        public Nullable<long> MemoryUsedMB
        {
            get { return this._memoryUsedMB; }
            set { this._memoryUsedMB = value; }
        }

        private Nullable<long> _storageAllocationMB;
        public Nullable<long> StorageAllocationMB
        {
            get { return this._storageAllocationMB; }
            set { this._storageAllocationMB = value; }
        }

        private Nullable<long> _storageLimitMB;
        public Nullable<long> StorageLimitMB
        {
            get { return this._storageLimitMB; }
            set { this._storageLimitMB = value; }
        }

        /// <summary>
        /// Nullable so that a used figure that was not specified is not read as 0.
        /// </summary>
        private Nullable<long> _storageUsedMB;
        public Nullable<long> StorageUsedMB
        {
            get { return this._storageUsedMB; }
            set { this._storageUsedMB = value; }
        }

        private String _providerVdcName;
        public String ProviderVdcName
        {
            get { return this._providerVdcName; }
            set { this._providerVdcName = value; }
        }

        private String _providerVdc;
        public String ProviderVdc
        {
            get { return this._providerVdc; }
            set { this._providerVdc = value; }
        }

        private String _orgName;
        public String OrgName
        {
            get { return this._orgName; }
            set { this._orgName = value; }
        }

        private String _org;
        public String Org
        {
            get { return this._org; }
            set { this._org = value; }
        }

        /// <summary>
        /// This count, like the media and template counts, is an int, unlike the long resource
        /// figures above.
        /// </summary>
        private Nullable<int> _numberOfVApps;
        public Nullable<int> NumberOfVApps
        {
            get { return this._numberOfVApps; }
            set { this._numberOfVApps = value; }
        }

        private Nullable<int> _numberOfMedia;
        public Nullable<int> NumberOfMedia
        {
            get { return this._numberOfMedia; }
            set { this._numberOfMedia = value; }
        }

        private Nullable<int> _numberOfVAppTemplates;
        public Nullable<int> NumberOfVAppTemplates
        {
            get { return this._numberOfVAppTemplates; }
            set { this._numberOfVAppTemplates = value; }
        }

        /// <summary>
        /// Null, true or false, and GetSchemaObject turns null into isSystemVdcSpecified = false.
        /// </summary>
        private Nullable<bool> _isSystemVdc;
        public Nullable<bool> IsSystemVdc
        {
            get { return this._isSystemVdc; }
            set { this._isSystemVdc = value; }
        }

        private Nullable<bool> _isBusy;
        public Nullable<bool> IsBusy
        {
            get { return this._isBusy; }
            set { this._isBusy = value; }
        }

        private String _status;
        public String Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        /// <summary>
        /// Copied as an opaque string in both directions, with no lookup in this class.
        /// </summary>
        private String _networkPool;
        public String NetworkPool
        {
            get { return this._networkPool; }
            set { this._networkPool = value; }
        }

    }
}

/*
 * Converts one admin VM query result between the schema type QueryResultAdminVMRecordType and a
 * view object with settable properties. The internal constructor passes the schema object to the
 * base class and then to PopulateFromSchemaObject, which runs the base populate step, copies every
 * property declared here and calls AfterUpdateFromServer last. GetSchemaObject does the reverse
 * and builds a new schema object that also carries the inherited Type, Id, Href, AnyAttr and Link.
 * Counts, versions and flags are Nullable here and are paired with Specified flags in the schema
 * type, so "not specified" survives a round trip.
 */
using System; 
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Text fields such as container, host, datastore, network and guest OS are strings. CPU count,
    /// memory, hardware version and tools version are Nullable&lt;int&gt;, and the status flags are
    /// Nullable&lt;bool&gt;.
    /// </summary>
    public class QueryResultAdminVMRecord : QueryResultRecord
    {
        /// <summary>
        /// The override of PopulateFromSchemaObject runs right after the base constructor, so a
        /// record built here is fully filled before it is returned.
        /// </summary>
        internal QueryResultAdminVMRecord(QueryResultAdminVMRecordType schemaObject, 
           CloudClient client) : base(schemaObject, client)
        {
            PopulateFromSchemaObject(schemaObject, client);
        }

        internal override void PopulateFromSchemaObject(Object schemaObjectData, 
            CloudClient client)
        {
            // The base populate step reads the same schema object before the VM-specific fields
            // are copied.
            base.PopulateFromSchemaObject(schemaObjectData, client);

            // Passing any schema type other than QueryResultAdminVMRecordType makes this cast
            // throw InvalidCastException.
            QueryResultAdminVMRecordType schemaObject = (QueryResultAdminVMRecordType)schemaObjectData;

            // Strings are assigned directly, so a null in the schema object replaces any earlier
            // value on this record.
            this._name = schemaObject.name;
            this._containerName = schemaObject.containerName;
            this._container = schemaObject.container;
            this._status = schemaObject.status;
            this._vdc = schemaObject.vdc;
            this._hostName = schemaObject.hostName;
            // Guarded fields change only when the matching Specified flag is true. Otherwise they
            // keep what they had, which is null on a fresh record or the previous value when the
            // record is populated again.
            if(schemaObject.isVAppTemplateSpecified)
            {
                this._isVAppTemplate = schemaObject.isVAppTemplate;
            }
            if(schemaObject.isDeletedSpecified)
            {
                this._isDeleted = schemaObject.isDeleted;
            }
            this._guestOs = schemaObject.guestOs;
            // Example: numberOfCpusSpecified = true with numberOfCpus = 4 gives NumberOfCpus = 4.
            // With the flag false, a 0 in numberOfCpus is not copied and NumberOfCpus is left
            // unchanged rather than set to 0.
            if(schemaObject.numberOfCpusSpecified)
            {
                this._numberOfCpus = schemaObject.numberOfCpus;
            }
            // The number is copied without any unit conversion, so 2048 in the schema object is
            // 2048 here.
            if(schemaObject.memoryMBSpecified)
            {
                this._memoryMB = schemaObject.memoryMB;
            }
            this._networkName = schemaObject.networkName;
            if(schemaObject.isDeployedSpecified)
            {
                this._isDeployed = schemaObject.isDeployed;
            }
            if(schemaObject.isPublishedSpecified)
            {
                this._isPublished = schemaObject.isPublished;
            }
            this._catalogName = schemaObject.catalogName;
            if(schemaObject.isVdcEnabledSpecified)
            {
                this._isVdcEnabled = schemaObject.isVdcEnabled;
            }
            // Both version numbers are integers, copied only when specified, so a missing version
            // is null here rather than 0.
            if(schemaObject.hardwareVersionSpecified)
            {
                this._hardwareVersion = schemaObject.hardwareVersion;
            }
            if(schemaObject.vmToolsVersionSpecified)
            {
                this._vmToolsVersion = schemaObject.vmToolsVersion;
            }
            this._datastoreName = schemaObject.datastoreName;
            this._vc = schemaObject.vc;
            this._moref = schemaObject.moref;
            this._org = schemaObject.org;

            // This runs once every field above has been assigned from the schema object.
            this.AfterUpdateFromServer();
        }

        /// <summary>
        /// Creates an empty record to be filled through the setters. Until a nullable property is
        /// set, GetSchemaObject writes its Specified flag as false.
        /// </summary>
        public QueryResultAdminVMRecord()
        {
        }

        /// <summary>
        /// Creates a new QueryResultAdminVMRecordType on every call and fills it from the current
        /// properties, including every property declared in this class.
        /// </summary>
        internal override Object GetSchemaObject()
        {
            QueryResultAdminVMRecordType schemaObject =     
                new QueryResultAdminVMRecordType();

            schemaObject.moref = this.Moref;
            // Every nullable property maps the same way: with HasValue it writes the value and
            // sets the flag to true, and without a value it only sets the flag to false. Example:
            // IsVAppTemplate = false gives isVAppTemplate = false and isVAppTemplateSpecified =
            // true, which is different from IsVAppTemplate = null.
            if(this.IsVAppTemplate.HasValue)
            {
                schemaObject.isVAppTemplate = this.IsVAppTemplate.Value;
                schemaObject.isVAppTemplateSpecified = true;
            }
            else
            {
                schemaObject.isVAppTemplateSpecified = false;
            }
            schemaObject.org = this.Org;
            schemaObject.type = this.Type;
            if(this.IsDeployed.HasValue)
            {
                schemaObject.isDeployed = this.IsDeployed.Value;
                schemaObject.isDeployedSpecified = true;
            }
            else
            {
                schemaObject.isDeployedSpecified = false;
            }
            schemaObject.id = this.Id;
            if(this.IsVdcEnabled.HasValue)
            {
                schemaObject.isVdcEnabled = this.IsVdcEnabled.Value;
                schemaObject.isVdcEnabledSpecified = true;
            }
            else
            {
                schemaObject.isVdcEnabledSpecified = false;
            }
            schemaObject.vdc = this.Vdc;
            schemaObject.datastoreName = this.DatastoreName;
            schemaObject.name = this.Name;
            schemaObject.hostName = this.HostName;
            schemaObject.vc = this.Vc;
            schemaObject.guestOs = this.GuestOs;
            // Example: NumberOfCpus = 2 gives numberOfCpus = 2 and numberOfCpusSpecified = true.
            // NumberOfCpus = null gives numberOfCpusSpecified = false with numberOfCpus left
            // unassigned.
            if(this.NumberOfCpus.HasValue)
            {
                schemaObject.numberOfCpus = this.NumberOfCpus.Value;
                schemaObject.numberOfCpusSpecified = true;
            }
            else
            {
                schemaObject.numberOfCpusSpecified = false;
            }
            schemaObject.networkName = this.NetworkName;
            schemaObject.href = this.Href;
            schemaObject.status = this.Status;
            if(this.IsPublished.HasValue)
            {
                schemaObject.isPublished = this.IsPublished.Value;
                schemaObject.isPublishedSpecified = true;
            }
            else
            {
                schemaObject.isPublishedSpecified = false;
            }
            if(this.IsDeleted.HasValue)
            {
                schemaObject.isDeleted = this.IsDeleted.Value;
                schemaObject.isDeletedSpecified = true;
            }
            else
            {
                schemaObject.isDeletedSpecified = false;
            }
            // The cast succeeds only when AnyAttr is an XmlAttribute[] or null, and any other
            // runtime type throws InvalidCastException.
            schemaObject.AnyAttr = (System.Xml.XmlAttribute[])this.AnyAttr;
            schemaObject.catalogName = this.CatalogName;
            schemaObject.container = this.Container;
            schemaObject.containerName = this.ContainerName;
            if(this.MemoryMB.HasValue)
            {
                schemaObject.memoryMB = this.MemoryMB.Value;
                schemaObject.memoryMBSpecified = true;
            }
            else
            {
                schemaObject.memoryMBSpecified = false;
            }
            // The tools version and hardware version are written with their own flags, so one can
            // be specified while the other is not.
            if(this.VmToolsVersion.HasValue)
            {
                schemaObject.vmToolsVersion = this.VmToolsVersion.Value;
                schemaObject.vmToolsVersionSpecified = true;
            }
            else
            {
                schemaObject.vmToolsVersionSpecified = false;
            }
            if(this.HardwareVersion.HasValue)
            {
                schemaObject.hardwareVersion = this.HardwareVersion.Value;
                schemaObject.hardwareVersionSpecified = true;
            }
            else
            {
                schemaObject.hardwareVersionSpecified = false;
            }
            // The links are rebuilt as LinkType objects in the same order through each element's
            // GetSchemaObject. A null Link leaves schemaObject.Link unassigned, and a null element
            // throws NullReferenceException.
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

        private String _containerName;
        public String ContainerName
        {
            get { return this._containerName; }
            set { this._containerName = value; }
        }

        private String _container;
        public String Container
        {
            get { return this._container; }
            set { this._container = value; }
        }

        private String _status;
        public String Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        private String _vdc;
        public String Vdc
        {
            get { return this._vdc; }
            set { this._vdc = value; }
        }

        private String _hostName;
        public String HostName
        {
            get { return this._hostName; }
            set { this._hostName = value; }
        }

        /// <summary>
        /// Null when isVAppTemplateSpecified was false. Otherwise it holds the flag copied from the
        /// schema object.
        /// </summary>
        private Nullable<bool> _isVAppTemplate;
        public Nullable<bool> IsVAppTemplate
        {
            get { return this._isVAppTemplate; }
            set { this._isVAppTemplate = value; }
        }

        /// <summary>
        /// Three states: null when not specified, or true or false as copied.
        /// </summary>
        private Nullable<bool> _isDeleted;
        public Nullable<bool> IsDeleted
        {
            get { return this._isDeleted; }
            set { this._isDeleted = value; }
        }

        private String _guestOs;
        public String GuestOs
        {
            get { return this._guestOs; }
            set { this._guestOs = value; }
        }

        /// <summary>
        /// Nullable so that a count that was not specified is not mistaken for 0.
        /// </summary>
        private Nullable<int> _numberOfCpus;
        public Nullable<int> NumberOfCpus
        {
            get { return this._numberOfCpus; }
            set { this._numberOfCpus = value; }
        }

        /// <summary>
        /// Holds the memoryMB number as copied, or null when memoryMBSpecified was false.
        /// </summary>
        private Nullable<int> _memoryMB;
        public Nullable<int> MemoryMB
        {
            get { return this._memoryMB; }
            set { this._memoryMB = value; }
        }

        private String _networkName;
        public String NetworkName
        {
            get { return this._networkName; }
            set { this._networkName = value; }
        }

        private Nullable<bool> _isDeployed;
        public Nullable<bool> IsDeployed
        {
            get { return this._isDeployed; }
            set { this._isDeployed = value; }
        }

        private Nullable<bool> _isPublished;
        public Nullable<bool> IsPublished
        {
            get { return this._isPublished; }
            set { this._isPublished = value; }
        }

        private String _catalogName;
        public String CatalogName
        {
            get { return this._catalogName; }
            set { this._catalogName = value; }
        }

        private Nullable<bool> _isVdcEnabled;
        public Nullable<bool> IsVdcEnabled
        {
            get { return this._isVdcEnabled; }
            set { this._isVdcEnabled = value; }
        }

        /// <summary>
        /// Null when hardwareVersionSpecified was false. No range check is applied to the number.
        /// </summary>
        private Nullable<int> _hardwareVersion;
        public Nullable<int> HardwareVersion
        {
            get { return this._hardwareVersion; }
            set { this._hardwareVersion = value; }
        }

        private Nullable<int> _vmToolsVersion;
        public Nullable<int> VmToolsVersion
        {
            get { return this._vmToolsVersion; }
            set { this._vmToolsVersion = value; }
        }

        private String _datastoreName;
        public String DatastoreName
        {
            get { return this._datastoreName; }
            set { this._datastoreName = value; }
        }

        private String _vc;
        public String Vc
        {
            get { return this._vc; }
            set { this._vc = value; }
        }

        /// <summary>
        /// An opaque string copied both ways unchanged, with no parsing in this class.
        /// </summary>
        private String _moref;
        public String Moref
        {
            get { return this._moref; }
            set { this._moref = value; }
        }

        /// <summary>
        /// Copied as a plain string, and the record does not look it up or validate it.
        /// </summary>
        private String _org;
        public String Org
        {
            get { return this._org; }
            set { this._org = value; }
        }

    }
}

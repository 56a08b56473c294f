/*
 * Mirrors a QueryResultOrgVdcRecordType schema object as a view object with settable properties,
 * and converts between the two. The internal constructor hands the schema object to the base and
 * then to PopulateFromSchemaObject. That method fills the inherited members, copies each string,
 * sets each value-type member only when its Specified flag is true, and ends with
 * AfterUpdateFromServer. GetSchemaObject goes the other way: it builds a new schema object whose
 * flags follow whether each property is null. The public parameterless constructor leaves every
 * field null.
 */
using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// Query result record for one OrgVdc row; besides its own fields it relies on the inherited
    /// Id, Href, Type, AnyAttr and Link, which both conversion methods also carry.
    /// </summary>
    public class QueryResultOrgVdcRecord : QueryResultRecord
    {
        
        /// <summary>
        /// String fields have no Specified flag in the schema type, so they are copied as they are
        /// and a missing value simply stays null.
        /// </summary>
        private string _name;
        /// <summary>
        /// Nullable value fields hold null when the matching Specified flag was false, which keeps
        /// "not sent" apart from a real false or zero.
        /// </summary>
        private Nullable<bool> _isEnabled;
        private Nullable<long> _cpuAllocationMhz;
        private Nullable<long> _cpuLimitMhz;
        private Nullable<long> _cpuUsedMhz;
        private Nullable<long> _memoryAllocationMB;
        private Nullable<long> _memoryLimitMB;
        private Nullable<long> _memoryUsedMB;
        private Nullable<long> _storageAllocationMB;
        private Nullable<long> _storageLimitMB;
        private Nullable<long> _storageUsedMB;
        private string _providerVdcName;
        private string _providerVdc;
        private string _orgName;
        private Nullable<int> _numberOfVApps;
        private Nullable<int> _numberOfMedia;
        private Nullable<int> _numberOfVAppTemplates;
        private Nullable<bool> _isSystemVdc;
        private Nullable<bool> _isBusy;
        private string _status;
        private Nullable<int> _numberOfDatastores;


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultOrgVdcRecord"/> class from an schema object.
        /// </summary>
        /// <param name="schemaObject">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal QueryResultOrgVdcRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Runs after the base constructor has finished with the same schema object, so this
            // class's fields are filled on top of the inherited ones.
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// Populates instance of <see cref="QueryResultOrgVdcRecord"/> from underlying schema object.
        /// </summary>
        /// <param name="schemaObjectData">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            // The base call comes first so the inherited members are set before this type's fields
            // and before AfterUpdateFromServer runs at the end.
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // A direct cast, so passing any other type throws InvalidCastException before any
            // field of this class is touched.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcRecordType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcRecordType)schemaObjectData;

            _name = schemaObject.name;            
            // A field is assigned only when its flag is set; otherwise it keeps the value it
            // already had, which is null on a fresh instance. Example: isEnabledSpecified false
            // with isEnabled false leaves _isEnabled null, not false.
            if (schemaObject.isEnabledSpecified)
            {
                _isEnabled = schemaObject.isEnabled;
            }
            if (schemaObject.cpuAllocationMhzSpecified)
            {
                _cpuAllocationMhz = schemaObject.cpuAllocationMhz;
            }
            if (schemaObject.cpuLimitMhzSpecified)
            {
                _cpuLimitMhz = schemaObject.cpuLimitMhz;
            }
            if (schemaObject.cpuUsedMhzSpecified)
            {
                _cpuUsedMhz = schemaObject.cpuUsedMhz;
            }
            if (schemaObject.memoryAllocationMBSpecified)
            {
                _memoryAllocationMB = schemaObject.memoryAllocationMB;
            }
            if (schemaObject.memoryLimitMBSpecified)
            {
                _memoryLimitMB = schemaObject.memoryLimitMB;
            }
            if (schemaObject.memoryUsedMBSpecified)
            {
                _memoryUsedMB = schemaObject.memoryUsedMB;
            }
            if (schemaObject.storageAllocationMBSpecified)
            {
                _storageAllocationMB = schemaObject.storageAllocationMB;
            }
            if (schemaObject.storageLimitMBSpecified)
            {
                _storageLimitMB = schemaObject.storageLimitMB;
            }
            if (schemaObject.storageUsedMBSpecified)
            {
                _storageUsedMB = schemaObject.storageUsedMB;
            }
            // The three name and reference strings are copied between the numeric groups with no
            // guard, so null stays null.
            _providerVdcName = schemaObject.providerVdcName;
            _providerVdc = schemaObject.providerVdc;
            _orgName = schemaObject.orgName;
            if (schemaObject.numberOfVAppsSpecified)
            {
                _numberOfVApps = schemaObject.numberOfVApps;
            }
            if (schemaObject.numberOfMediaSpecified)
            {
                _numberOfMedia = schemaObject.numberOfMedia;
            }
            if (schemaObject.numberOfVAppTemplatesSpecified)
            {
                _numberOfVAppTemplates = schemaObject.numberOfVAppTemplates;
            }
            if (schemaObject.isSystemVdcSpecified)
            {
                _isSystemVdc = schemaObject.isSystemVdc;
            }
            if (schemaObject.isBusySpecified)
            {
                _isBusy = schemaObject.isBusy;
            }
            // Status is a plain string and carries no flag, unlike the surrounding counters and
            // booleans.
            _status = schemaObject.status;
            if (schemaObject.numberOfDatastoresSpecified)
            {
                _numberOfDatastores = schemaObject.numberOfDatastores;
            }

            // Called last, only after every field of this class and of the base has been assigned.
            AfterUpdateFromServer();
        }


        /// <summary>
        /// Class Constructor.
        /// </summary>
        public QueryResultOrgVdcRecord()
        {
        }


        /// <summary>
        /// Plain pass-through properties with no validation; values set here reach the server form
        /// only through GetSchemaObject.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Null here means the value was absent or has not been set; GetSchemaObject turns null
        /// into isEnabledSpecified = false.
        /// </summary>
        public Nullable<bool> IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        /// <summary>
        /// Example of the round trip: populating from cpuAllocationMhz = 4000 with its flag true
        /// gives 4000 here, and GetSchemaObject writes back 4000 with the flag true.
        /// </summary>
        public Nullable<long> CpuAllocationMhz
        {
            get { return _cpuAllocationMhz; }
            set { _cpuAllocationMhz = value; }
        }

        public Nullable<long> CpuLimitMhz
        {
            get { return _cpuLimitMhz; }
            set { _cpuLimitMhz = value; }
        }

        public Nullable<long> CpuUsedMhz
        {
            get { return _cpuUsedMhz; }
            set { _cpuUsedMhz = value; }
        }

        public Nullable<long> MemoryAllocationMB
        {
            get { return _memoryAllocationMB; }
            set { _memoryAllocationMB = value; }
        }

        public Nullable<long> MemoryLimitMB
        {
            get { return _memoryLimitMB; }
            set { _memoryLimitMB = value; }
        }

        public Nullable<long> MemoryUsedMB
        {
            get { return _memoryUsedMB; }
            set { _memoryUsedMB = value; }
        }

        public Nullable<long> StorageAllocationMB
        {
            get { return _storageAllocationMB; }
            set { _storageAllocationMB = value; }
        }

        public Nullable<long> StorageLimitMB
        {
            get { return _storageLimitMB; }
            set { _storageLimitMB = value; }
        }

        public Nullable<long> StorageUsedMB
        {
            get { return _storageUsedMB; }
            set { _storageUsedMB = value; }
        }
        
        public string ProviderVdcName
        {
            get { return _providerVdcName; }
            set { _providerVdcName = value; }
        }
        
        public string ProviderVdc
        {
            get { return _providerVdc; }
            set { _providerVdc = value; }
        }
        
        public string OrgName
        {
            get { return _orgName; }
            set { _orgName = value; }
        }

        /// <summary>
        /// The count properties are Nullable&lt;int&gt;, so a count of 0 received from the schema
        /// stays 0 and is kept apart from null.
        /// </summary>
        public Nullable<int> NumberOfVApps
        {
            get { return _numberOfVApps; }
            set { _numberOfVApps = value; }
        }

        public Nullable<int> NumberOfMedia
        {
            get { return _numberOfMedia; }
            set { _numberOfMedia = value; }
        }

        public Nullable<int> NumberOfVAppTemplates
        {
            get { return _numberOfVAppTemplates; }
            set { _numberOfVAppTemplates = value; }
        }

        public Nullable<bool> IsSystemVdc
        {
            get { return _isSystemVdc; }
            set { _isSystemVdc = value; }
        }

        public Nullable<bool> IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }
        
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Last of the nullable members; like the rest, setting it to null only clears
        /// numberOfDatastoresSpecified on the next GetSchemaObject call.
        /// </summary>
        public Nullable<int> NumberOfDatastores
        {
            get { return _numberOfDatastores; }
            set { _numberOfDatastores = value; }
        }


        // see base class documentation
        internal override object GetSchemaObject()
        {
            // A fresh schema object is created on every call, so changes to it do not flow back
            // into this view.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultOrgVdcRecordType();

            // variables used repeatedly in this method
            int index;

            // converting Nullable<int> (or Nullable<long> or Nullable<bool>) to int (or long or bool)
            if (NumberOfVAppTemplates != null)
            {
                // Example: NumberOfVAppTemplates = 3 writes 3 and sets the flag to true.
                schemaObject.numberOfVAppTemplates = NumberOfVAppTemplates.Value;
                schemaObject.numberOfVAppTemplatesSpecified = true;
            }
            else
            {
                // With a null property only the flag is set to false; the value member is left as
                // the new object holds it.
                schemaObject.numberOfVAppTemplatesSpecified = false;
            }
            if (MemoryLimitMB != null)
            {
                schemaObject.memoryLimitMB = MemoryLimitMB.Value;
                schemaObject.memoryLimitMBSpecified = true;
            }
            else
            {
                schemaObject.memoryLimitMBSpecified = false;
            }
            if (IsBusy != null)
            {
                schemaObject.isBusy = IsBusy.Value;
                schemaObject.isBusySpecified = true;
            }
            else
            {
                schemaObject.isBusySpecified = false;
            }
            // Inherited values (Type, Id, Href, AnyAttr, Link) are copied in among this type's own
            // members, each assignment writing its own member.
            schemaObject.type = Type;
            if (MemoryUsedMB != null)
            {
                schemaObject.memoryUsedMB = MemoryUsedMB.Value;
                schemaObject.memoryUsedMBSpecified = true;
            }
            else
            {
                schemaObject.memoryUsedMBSpecified = false;
            }
            if (StorageUsedMB != null)
            {
                schemaObject.storageUsedMB = StorageUsedMB.Value;
                schemaObject.storageUsedMBSpecified = true;
            }
            else
            {
                schemaObject.storageUsedMBSpecified = false;
            }
            schemaObject.id = Id;
            if (NumberOfMedia != null)
            {
                schemaObject.numberOfMedia = NumberOfMedia.Value;
                schemaObject.numberOfMediaSpecified = true;
            }
            else
            {
                schemaObject.numberOfMediaSpecified = false;
            }
            if (IsSystemVdc != null)
            {
                schemaObject.isSystemVdc = IsSystemVdc.Value;
                schemaObject.isSystemVdcSpecified = true;
            }
            else
            {
                schemaObject.isSystemVdcSpecified = false;
            }
            if (CpuUsedMhz != null)
            {
                schemaObject.cpuUsedMhz = CpuUsedMhz.Value;
                schemaObject.cpuUsedMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuUsedMhzSpecified = false;
            }
            schemaObject.name = Name;
            schemaObject.href = Href;
            if (StorageAllocationMB != null)
            {
                schemaObject.storageAllocationMB = StorageAllocationMB.Value;
                schemaObject.storageAllocationMBSpecified = true;
            }
            else
            {
                schemaObject.storageAllocationMBSpecified = false;
            }
            if (MemoryAllocationMB != null)
            {
                schemaObject.memoryAllocationMB = MemoryAllocationMB.Value;
                schemaObject.memoryAllocationMBSpecified = true;
            }
            else
            {
                schemaObject.memoryAllocationMBSpecified = false;
            }
            if (CpuAllocationMhz != null)
            {
                schemaObject.cpuAllocationMhz = CpuAllocationMhz.Value;
                schemaObject.cpuAllocationMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuAllocationMhzSpecified = false;
            }
            schemaObject.status = Status;
            if (NumberOfDatastores != null)
            {
                schemaObject.numberOfDatastores = NumberOfDatastores.Value;
                schemaObject.numberOfDatastoresSpecified = true;
            }
            else
            {
                schemaObject.numberOfDatastoresSpecified = false;
            }
            schemaObject.providerVdc = ProviderVdc;
            schemaObject.orgName = OrgName;
            if (IsEnabled != null)
            {
                schemaObject.isEnabled = IsEnabled.Value;
                schemaObject.isEnabledSpecified = true;
            }
            else
            {
                schemaObject.isEnabledSpecified = false;
            }
            // An explicit array cast; a null AnyAttr passes through as null.
            schemaObject.AnyAttr = (XmlAttribute[])AnyAttr;
            if (StorageLimitMB != null)
            {
                schemaObject.storageLimitMB = StorageLimitMB.Value;
                schemaObject.storageLimitMBSpecified = true;
            }
            else
            {
                schemaObject.storageLimitMBSpecified = false;
            }
            schemaObject.providerVdcName = ProviderVdcName;
            if (CpuLimitMhz != null)
            {
                schemaObject.cpuLimitMhz = CpuLimitMhz.Value;
                schemaObject.cpuLimitMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuLimitMhzSpecified = false;
            }
            if (NumberOfVApps != null)
            {
                schemaObject.numberOfVApps = NumberOfVApps.Value;
                schemaObject.numberOfVAppsSpecified = true;
            }
            else
            {
                schemaObject.numberOfVAppsSpecified = false;
            }

            // iterating Link array
            if (Link != null)
            {
                // The target array has the same length as Link, so an empty Link gives an empty
                // array, while a null Link leaves schemaObject.Link unassigned.
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[Link.Length];
                for (index = 0; index < Link.Length; index++)
                {
                    // Each element converts itself through its own GetSchemaObject, so every
                    // element must be non-null for the loop to finish.
                    schemaObject.Link[index] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[index].GetSchemaObject();
                }
            }

            // Returned as object to match the base signature; callers cast it back to
            // QueryResultOrgVdcRecordType.
            return schemaObject;
        }

    }
}

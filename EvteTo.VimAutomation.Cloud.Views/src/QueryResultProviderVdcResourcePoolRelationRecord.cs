/*
 * Mirrors a QueryResultProviderVdcResourcePoolRelationRecordType schema object as a view object
 * with settable properties. The internal constructor passes the schema object to the base and then
 * to PopulateFromSchemaObject. That method fills the base members, copies the strings directly,
 * and sets the reservation figures, flags and VM count only when their Specified flags are true.
 * It finishes with AfterUpdateFromServer. GetSchemaObject rebuilds a new schema object from the
 * properties, turning each null into a false Specified flag and converting Link element by
 * element.
 */
using System;
using System.Xml;

namespace EvteTo.VimAutomation.Cloud.Views
{
    /// <summary>
    /// One relation row of a query result; the inherited Id, Href, Type, AnyAttr and Link travel
    /// with it in both conversions.
    /// </summary>
    public class QueryResultProviderVdcResourcePoolRelationRecord : QueryResultRecord
    {
        
        private string _name;
        private string _resourcePoolMoref;
        /// <summary>
        /// The reservation limit and allocation values are Nullable&lt;long&gt;; null means the
        /// schema's flag was false or nothing has been set.
        /// </summary>
        private Nullable<long> _cpuReservationLimitMhz;
        private Nullable<long> _cpuReservationAllocationMhz;
        private Nullable<bool> _isEnabled;
        private Nullable<long> _memoryReservationLimitMB;
        private Nullable<long> _memoryReservationAllocationMB;
        private Nullable<bool> _isPrimary;
        private string _providerVdc;
        private string _vc;
        private string _vcName;
        private Nullable<int> _numberOfVMs;


        /// <summary>
        /// Initializes a new instance of the <see cref="QueryResultProviderVdcResourcePoolRelationRecord"/> class from an schema object.
        /// </summary>
        /// <param name="schemaObject">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal QueryResultProviderVdcResourcePoolRelationRecord(EvteTo.VimAutomation.Cloud.Schema.QueryResultProviderVdcResourcePoolRelationRecordType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // Fills this class's fields after the base constructor has run with the same schema
            // object.
            PopulateFromSchemaObject(schemaObject, client);
        }


        /// <summary>
        /// Populates instance of <see cref="QueryResultProviderVdcResourcePoolRelationRecord"/> from underlying schema object.
        /// </summary>
        /// <param name="schemaObjectData">Schema object.</param>
        /// <param name="client">Client used to retrieve future API data.</param>
        internal override void PopulateFromSchemaObject(object schemaObjectData, CloudClient client)
        {
            base.PopulateFromSchemaObject(schemaObjectData, client);
            // A direct cast; a schema object of another type throws InvalidCastException after the
            // base call has already run.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultProviderVdcResourcePoolRelationRecordType schemaObject = (EvteTo.VimAutomation.Cloud.Schema.QueryResultProviderVdcResourcePoolRelationRecordType)schemaObjectData;

            _name = schemaObject.name;
            _resourcePoolMoref = schemaObject.resourcePoolMoref;
            // Guarded copy: with cpuReservationLimitMhzSpecified false the field is not touched,
            // so it stays null on a new instance or keeps its earlier value on a repeat call.
            if (schemaObject.cpuReservationLimitMhzSpecified)
            {
                _cpuReservationLimitMhz = schemaObject.cpuReservationLimitMhz;
            }
            if (schemaObject.cpuReservationAllocationMhzSpecified)
            {
                _cpuReservationAllocationMhz = schemaObject.cpuReservationAllocationMhz;
            }
            if (schemaObject.isEnabledSpecified)
            {
                _isEnabled = schemaObject.isEnabled;
            }
            if (schemaObject.memoryReservationLimitMBSpecified)
            {
                _memoryReservationLimitMB = schemaObject.memoryReservationLimitMB;
            }
            if (schemaObject.memoryReservationAllocationMBSpecified)
            {
                _memoryReservationAllocationMB = schemaObject.memoryReservationAllocationMB;
            }
            if (schemaObject.isPrimarySpecified)
            {
                _isPrimary = schemaObject.isPrimary;
            }
            // The providerVdc, vc and vcName strings have no flags and are copied even when null.
            _providerVdc = schemaObject.providerVdc;
            _vc = schemaObject.vc;
            _vcName = schemaObject.vcName;
            if (schemaObject.numberOfVMsSpecified)
            {
                _numberOfVMs = schemaObject.numberOfVMs;
            }

            // Called last, once all fields of this type and the base are assigned.
            AfterUpdateFromServer();
        }


        /// <summary>
        /// Class Constructor.
        /// </summary>
        public QueryResultProviderVdcResourcePoolRelationRecord()
        {
        }


        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string ResourcePoolMoref
        {
            get { return _resourcePoolMoref; }
            set { _resourcePoolMoref = value; }
        }

        /// <summary>
        /// Example: a schema value of 8000 with its flag true reads back here as 8000, and
        /// GetSchemaObject writes 8000 with the flag true.
        /// </summary>
        public Nullable<long> CpuReservationLimitMhz
        {
            get { return _cpuReservationLimitMhz; }
            set { _cpuReservationLimitMhz = value; }
        }

        public Nullable<long> CpuReservationAllocationMhz
        {
            get { return _cpuReservationAllocationMhz; }
            set { _cpuReservationAllocationMhz = value; }
        }

        public Nullable<bool> IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public Nullable<long> MemoryReservationLimitMB
        {
            get { return _memoryReservationLimitMB; }
            set { _memoryReservationLimitMB = value; }
        }

        public Nullable<long> MemoryReservationAllocationMB
        {
            get { return _memoryReservationAllocationMB; }
            set { _memoryReservationAllocationMB = value; }
        }

        /// <summary>
        /// Nullable so that an absent value is kept apart from false; null is written back as
        /// isPrimarySpecified = false.
        /// </summary>
        public Nullable<bool> IsPrimary
        {
            get { return _isPrimary; }
            set { _isPrimary = value; }
        }
        
        public string ProviderVdc
        {
            get { return _providerVdc; }
            set { _providerVdc = value; }
        }
        
        public string Vc
        {
            get { return _vc; }
            set { _vc = value; }
        }
        
        public string VcName
        {
            get { return _vcName; }
            set { _vcName = value; }
        }

        /// <summary>
        /// A received count of 0 stays 0 here; only a false numberOfVMsSpecified leaves it null.
        /// </summary>
        public Nullable<int> NumberOfVMs
        {
            get { return _numberOfVMs; }
            set { _numberOfVMs = value; }
        }


        // see base class documentation
        internal override object GetSchemaObject()
        {
            // A new schema object is created per call, so repeated calls give independent objects.
            EvteTo.VimAutomation.Cloud.Schema.QueryResultProviderVdcResourcePoolRelationRecordType schemaObject = new EvteTo.VimAutomation.Cloud.Schema.QueryResultProviderVdcResourcePoolRelationRecordType();

            // variables used repeatedly in this method
            int index;

            schemaObject.vcName = VcName;
            // Example: MemoryReservationLimitMB = 1024 writes 1024 and sets the flag true; null
            // sets only the flag to false and leaves the value member as the new object holds it.
            if (MemoryReservationLimitMB != null)
            {
                schemaObject.memoryReservationLimitMB = MemoryReservationLimitMB.Value;
                schemaObject.memoryReservationLimitMBSpecified = true;
            }
            else
            {
                schemaObject.memoryReservationLimitMBSpecified = false;
            }
            if (IsPrimary != null)
            {
                schemaObject.isPrimary = IsPrimary.Value;
                schemaObject.isPrimarySpecified = true;
            }
            else
            {
                schemaObject.isPrimarySpecified = false;
            }
            if (CpuReservationLimitMhz != null)
            {
                schemaObject.cpuReservationLimitMhz = CpuReservationLimitMhz.Value;
                schemaObject.cpuReservationLimitMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuReservationLimitMhzSpecified = false;
            }
            if (NumberOfVMs != null)
            {
                schemaObject.numberOfVMs = NumberOfVMs.Value;
                schemaObject.numberOfVMsSpecified = true;
            }
            else
            {
                schemaObject.numberOfVMsSpecified = false;
            }
            schemaObject.providerVdc = ProviderVdc;
            schemaObject.type = Type;
            // An explicit array cast; null stays null.
            schemaObject.AnyAttr = (XmlAttribute[])AnyAttr;
            if (CpuReservationAllocationMhz != null)
            {
                schemaObject.cpuReservationAllocationMhz = CpuReservationAllocationMhz.Value;
                schemaObject.cpuReservationAllocationMhzSpecified = true;
            }
            else
            {
                schemaObject.cpuReservationAllocationMhzSpecified = false;
            }
            if (IsEnabled != null)
            {
                schemaObject.isEnabled = IsEnabled.Value;
                schemaObject.isEnabledSpecified = true;
            }
            else
            {
                schemaObject.isEnabledSpecified = false;
            }
            schemaObject.id = Id;
            if (MemoryReservationAllocationMB != null)
            {
                schemaObject.memoryReservationAllocationMB = MemoryReservationAllocationMB.Value;
                schemaObject.memoryReservationAllocationMBSpecified = true;
            }
            else
            {
                schemaObject.memoryReservationAllocationMBSpecified = false;
            }
            schemaObject.name = Name;
            schemaObject.vc = Vc;
            schemaObject.resourcePoolMoref = ResourcePoolMoref;
            schemaObject.href = Href;

            // iterating Link array
            if (Link != null)
            {
                // The new array matches Link's length, so an empty Link stays empty and a null
                // Link leaves the member unassigned.
                schemaObject.Link = new EvteTo.VimAutomation.Cloud.Schema.LinkType[Link.Length];
                for (index = 0; index < Link.Length; index++)
                {
                    // Each element is converted by its own GetSchemaObject and cast to LinkType,
                    // so a null element would stop the loop with an exception.
                    schemaObject.Link[index] = (EvteTo.VimAutomation.Cloud.Schema.LinkType)Link[index].GetSchemaObject();
                }
            }

            // Returned as object to fit the base signature; callers cast it back to the schema
            // type.
            return schemaObject;
        }

    }
}

/*
 * Holds one licensing report sample as a view object and converts it to and from
 * LicensingReportSampleType. The Get constructor copies the observation date and wraps the
 * schema's two metric arrays in their view wrapper types, and GetSchemaObject reverses this by
 * asking each wrapper for its array. The wrappers exist only on the view side: the schema type
 * stores bare arrays, so a wrapper whose inner array is null yields a null array.
 */
using System;
using EvteTo.VimAutomation.Cloud.Schema;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class LicensingReportSample : SchemaConvertable
    {
        /// <summary>
        /// This is a value type, so a sample made with the parameterless constructor writes
        /// default(DateTime) unless ObservationDate is set.
        /// </summary>
        private DateTime _observationDate;
        private LicensingReportSampleTypeManagedServerMetrics _managedServerMetrics;
        private LicensingReportSampleTypeVirtualMachineMetrics _virtualMachineMetrics;

        /// <summary>
        /// constructor with Schema object used for Get operations
        /// </summary>
        /// <param name="schemaObject">EvteTo.VimAutomation.Cloud.Schema.LicensingReportSampleType</param>
        /// <param name="client">may not be null</param>
        internal LicensingReportSample(LicensingReportSampleType schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            this._observationDate = schemaObject.observationDate;
            this._managedServerMetrics = ConvertFromSchemaObject<LicensingReportSampleTypeManagedServerMetrics>(schemaObject.ManagedServerMetrics, client);
            this._virtualMachineMetrics = ConvertFromSchemaObject<LicensingReportSampleTypeVirtualMachineMetrics>(schemaObject.VirtualMachineMetrics, client);
        }

        /// <summary>constuctor for new object creation. </summary>
        public LicensingReportSample()
        {
        }

        public DateTime ObservationDate
        {
            get { return _observationDate; }
            set { _observationDate = value; }
        }

        public LicensingReportSampleTypeManagedServerMetrics ManagedServerMetrics
        {
            get { return _managedServerMetrics; }
            set { _managedServerMetrics = value; }
        }

        public LicensingReportSampleTypeVirtualMachineMetrics VirtualMachineMetrics
        {
            get { return _virtualMachineMetrics; }
            set { _virtualMachineMetrics = value; }
        }

        internal override object GetSchemaObject()
        {
            LicensingReportSampleType licensingReportSampleType = new LicensingReportSampleType();
            // The date is written every time, unlike the two metrics below, which are skipped when
            // their wrapper is null.
            licensingReportSampleType.observationDate = this.ObservationDate;
            if (ManagedServerMetrics != null)
            {
                // The wrapper's GetSchemaObject returns a LicensingManagedServerType array, or
                // null when its ManagedServer array is null, so this cast matches its return type.
                licensingReportSampleType.ManagedServerMetrics = (LicensingManagedServerType[])ManagedServerMetrics.GetSchemaObject();
            }
            if (VirtualMachineMetrics != null)
            {
                licensingReportSampleType.VirtualMachineMetrics = (LicensingVirtualMachineType[])VirtualMachineMetrics.GetSchemaObject();
            }
            return licensingReportSampleType;
        }
    }
}

/*
 * Wraps the array of virtual-machine licensing entries as a view property. It converts between a
 * LicensingVirtualMachineType array and LicensingVirtualMachine views element by element. Length
 * and order are preserved each way, and a null array stays null.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class LicensingReportSampleTypeVirtualMachineMetrics : SchemaConvertable
    {
        private LicensingVirtualMachine[] _virtualMachine;

        /// <summary>
        /// constructor with Schema object used for Get operations
        /// </summary>
        /// <param name="schemaObject">EvteTo.VimAutomation.Cloud.Schema.LicensingReportSampleTypeVirtualMachineMetrics</param>
        /// <param name="client">may not be null</param>
        internal LicensingReportSampleTypeVirtualMachineMetrics(LicensingVirtualMachineType[] schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // A null schema array is kept as a null _virtualMachine, which GetSchemaObject turns
            // back into a null result rather than an empty array.
            if (schemaObject != null)
            {
                _virtualMachine = new LicensingVirtualMachine[schemaObject.Length];
                for (int i = 0; i < schemaObject.Length; i++)
                {
                    _virtualMachine[i] = ConvertFromSchemaObject<LicensingVirtualMachine>(schemaObject[i], client);
                }
            }
        }

        /// <summary>constuctor for new object creation. </summary>
        public LicensingReportSampleTypeVirtualMachineMetrics()
        {
        }

        public LicensingVirtualMachine[] VirtualMachine
        {
            get { return _virtualMachine; }
            set { _virtualMachine = value; }
        }

        internal override object GetSchemaObject()
        {
            LicensingVirtualMachineType[] virtualMachineType = null;
            if (VirtualMachine != null)
            {
                virtualMachineType = new LicensingVirtualMachineType[VirtualMachine.Length];
                for (int i = 0; i < VirtualMachine.Length; i++)
                {
                    // Every element must be non-null because GetSchemaObject is called on it
                    // without a check. It must also return a LicensingVirtualMachineType for the
                    // cast to succeed.
                    virtualMachineType[i] = (LicensingVirtualMachineType)VirtualMachine[i].GetSchemaObject();
                }
            }
            return virtualMachineType;
        }
    }
}

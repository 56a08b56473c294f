/*
 * Wraps the array of managed-server licensing entries so that it can be a view property. It
 * converts between a LicensingManagedServerType array and LicensingManagedServer views one index
 * at a time. Order and length are kept in both directions, and a null array stays null on both
 * sides.
 */
using EvteTo.VimAutomation.Cloud.Schema;
using EvteTo.VimAutomation.Cloud.Views.Util;

namespace EvteTo.VimAutomation.Cloud.Views
{
    public class LicensingReportSampleTypeManagedServerMetrics : SchemaConvertable
    {
        private LicensingManagedServer[] _managedServer;

        /// <summary>
        /// constructor with Schema object used for Get operations
        /// </summary>
        /// <param name="schemaObject">EvteTo.VimAutomation.Cloud.Schema.LicensingReportSampleTypeManagedServerMetrics</param>
        /// <param name="client">may not be null</param>
        internal LicensingReportSampleTypeManagedServerMetrics(LicensingManagedServerType[] schemaObject, CloudClient client)
            : base(schemaObject, client)
        {
            // A null schema array leaves _managedServer null, and an empty one gives an empty view
            // array.
            if (schemaObject != null)
            {
                _managedServer = new LicensingManagedServer[schemaObject.Length];
                for (int i = 0; i < schemaObject.Length; i++)
                {
                    _managedServer[i] = ConvertFromSchemaObject<LicensingManagedServer>(schemaObject[i], client);
                }
            }
        }

        /// <summary>constuctor for new object creation. </summary>
        public LicensingReportSampleTypeManagedServerMetrics()
        {
        }

        public LicensingManagedServer[] ManagedServer
        {
            get { return _managedServer; }
            set { _managedServer = value; }
        }

        internal override object GetSchemaObject()
        {
            LicensingManagedServerType[] managedServerType = null;
            if (ManagedServer != null)
            {
                managedServerType = new LicensingManagedServerType[ManagedServer.Length];
                for (int i = 0; i < ManagedServer.Length; i++)
                {
                    // Each element must be non-null, since GetSchemaObject is called on it
                    // directly. With three servers, indexes 0 to 2 map to indexes 0 to 2 of the
                    // result.
                    managedServerType[i] = (LicensingManagedServerType)ManagedServer[i].GetSchemaObject();
                }         
            }
            return managedServerType;
        }
    }
}

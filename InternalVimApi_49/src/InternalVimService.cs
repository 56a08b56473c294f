/*
 * Declares the completion events of a SOAP client proxy built on SoapHttpClientProtocol, each
 * named after a remote operation. The operations fall into areas: licensing, tasks and tags, NFC
 * file transfer, OVF descriptors and import/export, performance counters and intervals, policies,
 * endpoints, and resource pools and vApps. The class is partial, so these event fields are shared
 * with the other parts of InternalVimService. Only code inside the class can raise or reset them;
 * callers can only add or remove handlers with += and -=.
 */
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;
using InternalVimApi_49;
namespace InternalVimApi_49 {
    public partial class InternalVimService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// A field-like event stays null until a handler is attached. The language makes adding and
        /// removing handlers atomic, so subscribing from several threads cannot lose a handler.
        /// </summary>
        public event QueryLicenseUsageCompletedEventHandler QueryLicenseUsageCompleted;

        /// <summary>
        /// Handlers on one event run in the order they were added. If one throws, the handlers
        /// after it on that raise are skipped.
        /// </summary>
        public event SetLicenseEditionCompletedEventHandler SetLicenseEditionCompleted;

        public event CheckLicenseFeatureCompletedEventHandler CheckLicenseFeatureCompleted;

        public event EnableFeatureCompletedEventHandler EnableFeatureCompleted;

        public event DisableFeatureCompletedEventHandler DisableFeatureCompleted;

        public event ConfigureLicenseSourceCompletedEventHandler ConfigureLicenseSourceCompleted;

        /// <summary>
        /// Update, add and remove of licenses each have their own delegate. A caller that wants to
        /// see every license change must subscribe to all three.
        /// </summary>
        public event UpdateLicenseCompletedEventHandler UpdateLicenseCompleted;

        public event AddLicenseCompletedEventHandler AddLicenseCompleted;

        public event RemoveLicenseCompletedEventHandler RemoveLicenseCompleted;

        public event DecodeLicenseCompletedEventHandler DecodeLicenseCompleted;

        public event UpdateLicenseLabelCompletedEventHandler UpdateLicenseLabelCompleted;

        public event RemoveLicenseLabelCompletedEventHandler RemoveLicenseLabelCompleted;

        /// <summary>
        /// A handler added twice runs twice on each raise. One -= removes only the most recently
        /// added matching copy.
        /// </summary>
        public event ReloadCompletedEventHandler ReloadCompleted;

        public event Rename_TaskCompletedEventHandler Rename_TaskCompleted;

        public event Destroy_TaskCompletedEventHandler Destroy_TaskCompleted;

        public event AddTagCompletedEventHandler AddTagCompleted;

        public event RemoveTagCompletedEventHandler RemoveTagCompleted;

        public event RecognizeInstallerCompletedEventHandler RecognizeInstallerCompleted;

        public event DestroyNetworkCompletedEventHandler DestroyNetworkCompleted;

        /// <summary>
        /// The two random-access open events are separate delegates. A handler on one is never
        /// called for the other, even though the operations are close in name.
        /// </summary>
        public event NfcRandomAccessOpenDiskCompletedEventHandler NfcRandomAccessOpenDiskCompleted;

        public event NfcRandomAccessOpenReadonlyCompletedEventHandler NfcRandomAccessOpenReadonlyCompleted;

        public event NfcGetVmFilesCompletedEventHandler NfcGetVmFilesCompleted;

        public event NfcPutVmFilesCompletedEventHandler NfcPutVmFilesCompleted;

        public event NfcFileManagementCompletedEventHandler NfcFileManagementCompleted;

        public event NfcSystemManagementCompletedEventHandler NfcSystemManagementCompleted;

        /// <summary>
        /// Each OST-related event, from annotate through populate, is raised on its own. Nothing
        /// here links one completion to the next, so a caller that chains them must start each step
        /// from the previous step's handler.
        /// </summary>
        public event AnnotateOstCompletedEventHandler AnnotateOstCompleted;

        public event ValidateInstantiationOstCompletedEventHandler ValidateInstantiationOstCompleted;

        public event RegisterEntitiesCompletedEventHandler RegisterEntitiesCompleted;

        public event UnregisterEntitiesCompletedEventHandler UnregisterEntitiesCompleted;

        public event CloneEntitiesCompletedEventHandler CloneEntitiesCompleted;

        public event PopulateEntityOstCompletedEventHandler PopulateEntityOstCompleted;

        public event RetrievePublicOvfEnvironmentSectionsCompletedEventHandler RetrievePublicOvfEnvironmentSectionsCompleted;

        public event NotifyPowerOnCompletedEventHandler NotifyPowerOnCompleted;

        public event ValidateHostCompletedEventHandler ValidateHostCompleted;

        public event ParseDescriptorCompletedEventHandler ParseDescriptorCompleted;

        public event CreateImportSpecCompletedEventHandler CreateImportSpecCompleted;

        public event CreateDescriptorCompletedEventHandler CreateDescriptorCompleted;

        public event ParseDescriptorAtUrl_TaskCompletedEventHandler ParseDescriptorAtUrl_TaskCompleted;

        public event ImportOvfAtUrl_TaskCompletedEventHandler ImportOvfAtUrl_TaskCompleted;

        public event ExportOvfToUrl_TaskCompletedEventHandler ExportOvfToUrl_TaskCompleted;

        public event QueryPerfProviderSummaryCompletedEventHandler QueryPerfProviderSummaryCompleted;

        public event QueryAvailablePerfMetricCompletedEventHandler QueryAvailablePerfMetricCompleted;

        public event QueryPerfCounterCompletedEventHandler QueryPerfCounterCompleted;

        public event QueryPerfCounterByLevelCompletedEventHandler QueryPerfCounterByLevelCompleted;

        /// <summary>
        /// QueryPerf and QueryPerfComposite have distinct events. A subscriber to one does not hear
        /// about the other.
        /// </summary>
        public event QueryPerfCompletedEventHandler QueryPerfCompleted;

        public event QueryPerfCompositeCompletedEventHandler QueryPerfCompositeCompleted;

        public event SummarizeStatsCompletedEventHandler SummarizeStatsCompleted;

        public event CreatePerfIntervalCompletedEventHandler CreatePerfIntervalCompleted;

        public event RemovePerfIntervalCompletedEventHandler RemovePerfIntervalCompleted;

        public event UpdatePerfIntervalCompletedEventHandler UpdatePerfIntervalCompleted;

        public event UpdateCounterLevelMappingCompletedEventHandler UpdateCounterLevelMappingCompleted;

        public event ResetCounterLevelMappingCompletedEventHandler ResetCounterLevelMappingCompleted;

        public event QueryPerfCounterIntCompletedEventHandler QueryPerfCounterIntCompleted;

        public event PerfEnableStatCompletedEventHandler PerfEnableStatCompleted;

        public event PerfDisableStatCompletedEventHandler PerfDisableStatCompleted;

        /// <summary>
        /// The policy manager events come as five separate delegates: define, edit entities,
        /// delete, set state and query.
        /// </summary>
        public event PolicyManagerDefinePolicyCompletedEventHandler PolicyManagerDefinePolicyCompleted;

        public event PolicyManagerEditEntitiesCompletedEventHandler PolicyManagerEditEntitiesCompleted;

        public event PolicyManagerDeletePolicyCompletedEventHandler PolicyManagerDeletePolicyCompleted;

        public event PolicyManagerSetPolicyStateCompletedEventHandler PolicyManagerSetPolicyStateCompleted;

        public event PolicyManagerQueryPolicyCompletedEventHandler PolicyManagerQueryPolicyCompleted;

        public event AddEndpointCompletedEventHandler AddEndpointCompleted;

        public event RemoveEndpointCompletedEventHandler RemoveEndpointCompleted;

        public event EstimateDatabaseSizeCompletedEventHandler EstimateDatabaseSizeCompleted;

        /// <summary>
        /// Subscribers stay referenced by this proxy until they unsubscribe. A long-lived proxy
        /// therefore keeps short-lived handler owners alive.
        /// </summary>
        public event UpdateConfigCompletedEventHandler UpdateConfigCompleted;

        public event MoveIntoResourcePoolCompletedEventHandler MoveIntoResourcePoolCompleted;

        public event UpdateChildResourceConfigurationCompletedEventHandler UpdateChildResourceConfigurationCompleted;

        public event CreateResourcePoolCompletedEventHandler CreateResourcePoolCompleted;

        public event DestroyChildrenCompletedEventHandler DestroyChildrenCompleted;

        public event CreateVAppCompletedEventHandler CreateVAppCompleted;

        public event CreateChildVM_TaskCompletedEventHandler CreateChildVM_TaskCompleted;

        public event RegisterChildVM_TaskCompletedEventHandler RegisterChildVM_TaskCompleted;

        public event ImportVAppCompletedEventHandler ImportVAppCompleted;

        /// <summary>
        /// Disposing the proxy through its Component base does not clear these event fields.
        /// Handlers stay attached until they are removed with -= or the proxy itself becomes
        /// unreachable.
        /// </summary>
        public event QueryResourceConfigOptionCompletedEventHandler QueryResourceConfigOptionCompleted;
    }
}

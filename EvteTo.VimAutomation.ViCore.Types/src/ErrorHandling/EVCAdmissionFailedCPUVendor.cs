/*
 * Extends EVCAdmissionFailed with two vendor strings, one for the cluster and one for the host.
 * The first fourteen constructor arguments reach NotSupportedHost through the base chain. The last
 * two are stored here and exposed through ClusterCPUVendor and HostCPUVendor.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class EVCAdmissionFailedCPUVendor : EVCAdmissionFailed
    {
        /// <summary>
        /// Independent of _hostCPUVendor: calling one setter never touches the other field.
        /// </summary>
        private string _clusterCPUVendor;
        private string _hostCPUVendor;
        
        /// <summary>
        /// clusterCPUVendor comes before hostCPUVendor, and both are strings matched by position.
        /// Swapping them compiles but reverses which vendor each property returns. Nothing compares
        /// them here, so equal values are stored without complaint.
        /// </summary>
        public EVCAdmissionFailedCPUVendor(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion, string clusterCPUVendor, string hostCPUVendor) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, productName, productVersion)
        {
            this._clusterCPUVendor = clusterCPUVendor;
            this._hostCPUVendor = hostCPUVendor;
        }
        
        public string ClusterCPUVendor
        {
            get
            {
                return this._clusterCPUVendor;
            }
            set
            {
                this._clusterCPUVendor = value;
            }
        }
        
        public string HostCPUVendor
        {
            get
            {
                return this._hostCPUVendor;
            }
            set
            {
                this._hostCPUVendor = value;
            }
        }
    }
}

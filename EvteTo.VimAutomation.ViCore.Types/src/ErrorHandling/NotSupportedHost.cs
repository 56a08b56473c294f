/*
 * Adds product name and version strings to the fault details handled by HostConnectFault. This is
 * where those two values end up for NotSupportedHostInCluster and every EVCAdmissionFailed variant
 * shown here, since each passes them up unchanged. The constructor forwards the twelve shared
 * arguments to the base and keeps the last two itself.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class NotSupportedHost : HostConnectFault
    {
        private string _productName;
        private string _productVersion;
        
        /// <summary>
        /// productName precedes productVersion, and both are strings matched only by position. A
        /// swap in any subclass call compiles but reverses ProductName and ProductVersion for that
        /// whole chain.
        /// </summary>
        public NotSupportedHost(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._productName = productName;
            this._productVersion = productVersion;
        }
        
        public string ProductName
        {
            get
            {
                return this._productName;
            }
            set
            {
                this._productName = value;
            }
        }
        
        public string ProductVersion
        {
            get
            {
                return this._productVersion;
            }
            set
            {
                this._productVersion = value;
            }
        }
    }
}

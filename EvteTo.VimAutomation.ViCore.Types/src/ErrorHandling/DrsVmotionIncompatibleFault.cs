/*
 * Adds a single host string to the fault details that VirtualHardwareCompatibilityIssue takes from
 * the first twelve constructor arguments. The value is read or replaced only through the Host
 * property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DrsVmotionIncompatibleFault : VirtualHardwareCompatibilityIssue
    {
        /// <summary>
        /// Stored as a plain string, not as a reference to any host object. It is assigned only
        /// after the base constructor has returned. No check is made, so null or empty values are
        /// kept as given.
        /// </summary>
        private string _host;
        
        public DrsVmotionIncompatibleFault(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string host) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._host = host;
        }
        
        public string Host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }
    }
}

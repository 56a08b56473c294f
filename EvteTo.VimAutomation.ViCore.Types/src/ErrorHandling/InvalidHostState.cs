/*
 * Extends InvalidState with a host string for a host in an invalid state. The constructor forwards
 * the twelve common fault arguments to the base constructor and keeps host itself, exposed through
 * the read-write Host property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidHostState : InvalidState {
        
        /// <summary>
        /// Held as a string rather than a host object; the setter replaces it with no checks, null
        /// included.
        /// </summary>
        private string _host;
        
        public InvalidHostState(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string host) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _host = host;
        }
        
        public string Host {
            get {
                return _host;
            }
            set {
                _host = value;
            }
        }
    }
}

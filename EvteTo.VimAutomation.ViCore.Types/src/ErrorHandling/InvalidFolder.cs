/*
 * Extends VimFault with a single target string for an invalid folder fault. The constructor
 * forwards the twelve common fault arguments to the base constructor and keeps target itself,
 * exposed through the read-write Target property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidFolder : VimFault {
        
        /// <summary>
        /// Set by the constructor and later replaceable through Target; no check is made on either
        /// path, so it can be null.
        /// </summary>
        private string _target;
        
        public InvalidFolder(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string target) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _target = target;
        }
        
        public string Target {
            get {
                return _target;
            }
            set {
                _target = value;
            }
        }
    }
}

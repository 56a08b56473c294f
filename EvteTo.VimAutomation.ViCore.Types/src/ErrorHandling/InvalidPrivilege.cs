/*
 * Extends VimFault with the name of a privilege for an invalid privilege fault. The constructor
 * forwards the twelve common fault arguments to the base constructor unchanged and keeps privilege
 * itself, exposed through the read-write Privilege property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidPrivilege : VimFault {
        
        /// <summary>
        /// Held as a single string exactly as passed; the setter can later replace it with any
        /// value, null included.
        /// </summary>
        private string _privilege;
        
        public InvalidPrivilege(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string privilege) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _privilege = privilege;
        }
        
        public string Privilege {
            get {
                return _privilege;
            }
            set {
                _privilege = value;
            }
        }
    }
}

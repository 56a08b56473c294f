/*
 * Extends VimException.MethodFault directly, unlike the faults built on VimFault, and adds the
 * name of a property. The constructor forwards the twelve common fault arguments to the base and
 * keeps name, exposed through the read-write Name property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidProperty : VimException.MethodFault {
        
        /// <summary>
        /// Stored as passed and replaceable through Name with no checks, so it can be null or
        /// empty.
        /// </summary>
        private string _name;
        
        public InvalidProperty(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string name) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _name = name;
        }
        
        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }
    }
}

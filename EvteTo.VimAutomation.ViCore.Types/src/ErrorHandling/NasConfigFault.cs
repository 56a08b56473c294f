/*
 * Extends HostConfigFault with a name and is the base of InvalidNasCredentials and
 * InvalidNetworkResource, which pass their name argument straight through to this constructor. It
 * forwards the twelve common fault arguments to HostConfigFault and keeps name itself.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


    public class NasConfigFault : HostConfigFault {
        
        /// <summary>
        /// Subclasses reach this value only through the public Name property, since the field is
        /// private.
        /// </summary>
        private string _name;
        
        public NasConfigFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string name) : 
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

/*
 * Extends InvalidState with the requested and existing power states of an object. The constructor
 * forwards the twelve common fault arguments to the base and stores both states locally, each
 * behind a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidPowerState : InvalidState {
        
        /// <summary>
        /// Nullable, so a fault can be built with no requested state at all; readers must check
        /// HasValue before using the value.
        /// </summary>
        private System.Nullable<PowerState> _requestedState;
        
        /// <summary>
        /// Not nullable, unlike _requestedState: it always holds a PowerState value, and the setter
        /// cannot clear it.
        /// </summary>
        private PowerState _existingState;
        
        public InvalidPowerState(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, System.Nullable<PowerState> requestedState, PowerState existingState) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _requestedState = requestedState;
            _existingState = existingState;
        }
        
        public System.Nullable<PowerState> RequestedState {
            get {
                return _requestedState;
            }
            set {
                _requestedState = value;
            }
        }
        
        public PowerState ExistingState {
            get {
                return _existingState;
            }
            set {
                _existingState = value;
            }
        }
    }
}

/*
 * Extends VimFault with two MAC address strings, one supplied by the user and one observed, for an
 * IPMI MAC address fault. The constructor forwards the twelve common fault arguments to the base
 * and stores both addresses locally, each behind its own read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidIpmiMacAddress : VimFault {
        
        /// <summary>
        /// Stored exactly as passed, with no parsing or normalization, so its format is whatever
        /// the caller supplied.
        /// </summary>
        private string _userProvidedMacAddress;
        
        private string _observedMacAddress;
        
        /// <summary>
        /// Both address arguments are adjacent strings with userProvidedMacAddress first; swapping
        /// them compiles but reverses which address is which.
        /// </summary>
        public InvalidIpmiMacAddress(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string userProvidedMacAddress, string observedMacAddress) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _userProvidedMacAddress = userProvidedMacAddress;
            _observedMacAddress = observedMacAddress;
        }

        public string UserProvidedMacAddress {
            get {
                return _userProvidedMacAddress;
            }
            set {
                _userProvidedMacAddress = value;
            }
        }
        
        public string ObservedMacAddress {
            get {
                return _observedMacAddress;
            }
            set {
                _observedMacAddress = value;
            }
        }
    }
}

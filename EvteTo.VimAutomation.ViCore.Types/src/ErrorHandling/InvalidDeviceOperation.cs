/*
 * Extends InvalidDeviceSpec with two untyped values, one for a bad operation and one for a bad
 * file operation. The constructor passes its first fourteen arguments to the base constructor
 * unchanged and stores the last two itself, each exposed through a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


    public class InvalidDeviceOperation : InvalidDeviceSpec {
        
        /// <summary>
        /// Typed as object, so any value or null can be stored, and readers must cast it back to
        /// whatever type was put in.
        /// </summary>
        private object _badOpInternal;
        
        private object _badFileOpInternal;
        
        /// <summary>
        /// badOpInternal comes before badFileOpInternal; swapping them at a call site still
        /// compiles but stores each value in the other field.
        /// </summary>
        public InvalidDeviceOperation(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string property, int deviceIndex, object badOpInternal, object badFileOpInternal) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, property, deviceIndex) {
            _badOpInternal = badOpInternal;
            _badFileOpInternal = badFileOpInternal;
        }

        public object BadOpInternal {
            get {
                return _badOpInternal;
            }
            set {
                _badOpInternal = value;
            }
        }
        
        public object BadFileOpInternal {
            get {
                return _badFileOpInternal;
            }
            set {
                _badFileOpInternal = value;
            }
        }
    }
}

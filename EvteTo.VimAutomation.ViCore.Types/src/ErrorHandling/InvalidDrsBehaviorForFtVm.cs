/*
 * Extends InvalidArgument with two strings, a VM value and a VM name. The constructor hands the
 * twelve common fault arguments plus invalidProperty to the base constructor and keeps vm and
 * vmName itself, exposing each through a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    
    
    public class InvalidDrsBehaviorForFtVm : InvalidArgument {
        
        /// <summary>
        /// Kept as a plain string separate from _vmName; nothing here ties the two together, so
        /// setting one through its property leaves the other unchanged.
        /// </summary>
        private string _vm;
        
        private string _vmName;
        
        public InvalidDrsBehaviorForFtVm(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string invalidProperty, string vm, string vmName) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, invalidProperty) {
            _vm = vm;
            _vmName = vmName;
        }

        public string Vm {
            get {
                return _vm;
            }
            set {
                _vm = value;
            }
        }
        
        public string VmName {
            get {
                return _vmName;
            }
            set {
                _vmName = value;
            }
        }
    }
}

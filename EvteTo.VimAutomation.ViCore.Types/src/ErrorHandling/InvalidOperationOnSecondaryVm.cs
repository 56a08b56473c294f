/*
 * Extends VmFaultToleranceIssue with an instance UUID for an operation rejected on a secondary VM.
 * The constructor forwards the twelve common fault arguments to the base unchanged and keeps
 * instanceUuid itself, exposed through the read-write InstanceUuid property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    

    public class InvalidOperationOnSecondaryVm : VmFaultToleranceIssue {
        
        /// <summary>
        /// Stored as a plain string, not a Guid, so its format is not checked here and the setter
        /// accepts anything, null included.
        /// </summary>
        private string _instanceUuid;
        
        public InvalidOperationOnSecondaryVm(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string instanceUuid) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _instanceUuid = instanceUuid;
        }
        
        public string InstanceUuid {
            get {
                return _instanceUuid;
            }
            set {
                _instanceUuid = value;
            }
        }
    }
}

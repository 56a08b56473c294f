/*
 * Defines a guest login fault under GuestOperationsFault with no fields of its own. Its
 * constructor passes all twelve common fault arguments to the base constructor in the same order,
 * so any data about the failure lives in the base class and this type only marks the specific
 * case.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidGuestLogin : GuestOperationsFault {
        
        public InvalidGuestLogin(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

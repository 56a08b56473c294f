/*
 * Defines an invalid locale fault directly under VimFault that holds no data of its own. Its
 * constructor forwards all twelve common fault arguments unchanged, so it differs from VimFault
 * only by type, which callers can catch or test for on its own.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidLocale : VimFault {
        
        public InvalidLocale(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

/*
 * Defines a format fault under VmConfigFault with no state of its own; the constructor forwards
 * all twelve common fault arguments unchanged. It is also the base of InvalidDiskFormat, whose
 * constructor relies on this one taking exactly those twelve arguments in this order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidFormat : VmConfigFault {
        
        public InvalidFormat(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

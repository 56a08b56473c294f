/*
 * Exception type that derives from VimFault and declares no fields; its constructor forwards the
 * twelve common fault arguments to the base in order. Because nothing else is stored, the type
 * itself is the only information it adds to what VimFault already holds.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotMoveHostWithFaultToleranceVm : VimFault {
        public CannotMoveHostWithFaultToleranceVm (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

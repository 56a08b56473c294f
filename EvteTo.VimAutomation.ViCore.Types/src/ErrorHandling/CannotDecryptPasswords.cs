/*
 * Exception type that only narrows CustomizationFault: its constructor hands the twelve common
 * fault arguments to the base in the same order, and its body is empty. Code that needs this case
 * can match on the type, while all carried values come from inherited members.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotDecryptPasswords : CustomizationFault {
        public CannotDecryptPasswords (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

/*
 * Exception type deriving directly from RuntimeFault with no state of its own; the constructor
 * relays the twelve common fault arguments to the base and does nothing else. Its distinct type is
 * what lets catch clauses separate it from other RuntimeFault subclasses, since all its data lives
 * in the base.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotDisableDrsOnClustersWithVApps : RuntimeFault {
        public CannotDisableDrsOnClustersWithVApps (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

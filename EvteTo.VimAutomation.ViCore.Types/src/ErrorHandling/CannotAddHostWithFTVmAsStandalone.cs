/*
 * Exception type that adds no state of its own: its single constructor forwards all twelve
 * arguments, in the same order, to HostConnectFault unchanged. Its value lies in its distinct
 * type, so catch blocks or type checks can tell this fault apart from other HostConnectFault
 * subclasses.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotAddHostWithFTVmAsStandalone : HostConnectFault {
        public CannotAddHostWithFTVmAsStandalone (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

/*
 * Exception type that is a HostConnectFault in all but name: the constructor forwards errorId
 * through faultMessage to the base in order, and its body is empty. Because it stores nothing
 * extra, any data a handler needs must be read through members inherited from HostConnectFault.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotAddHostWithFTVmToNonHACluster : HostConnectFault {
        public CannotAddHostWithFTVmToNonHACluster (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

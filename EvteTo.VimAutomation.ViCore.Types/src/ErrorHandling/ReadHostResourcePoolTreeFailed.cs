/*
 * Declares a HostConnectFault subtype with no fields and no extra arguments. Its constructor takes
 * just the twelve shared values, the same set Timedout takes, and passes them straight to
 * HostConnectFault.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class ReadHostResourcePoolTreeFailed : HostConnectFault
    {
        /// <summary>
        /// It adds nothing, so callers can tell this fault from other HostConnectFault faults only
        /// by its type.
        /// </summary>
        public ReadHostResourcePoolTreeFailed(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            List<VimException.LocalizableMessage> faultMessage
        )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}

/*
 * Defines a stateless subtype of GuestOperationsFault. The constructor only forwards the twelve
 * common fault arguments, in order, to that base, which forwards them in turn to VimFault.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class GuestPermissionDenied : GuestOperationsFault
    {
        /// <summary>
        /// Because every argument is positional and required, callers must supply all twelve,
        /// passing null for any they do not have.
        /// </summary>
        public GuestPermissionDenied(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}

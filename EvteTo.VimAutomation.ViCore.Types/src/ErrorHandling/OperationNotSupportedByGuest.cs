/*
 * Declares a fault type derived from GuestOperationsFault that adds no data. Its value lies in the
 * separate runtime type, which is distinct from OperationDisabledByGuest even though both share
 * the same base and constructor shape.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OperationNotSupportedByGuest : GuestOperationsFault {
    /// <summary>
    /// Passes all twelve arguments unchanged to GuestOperationsFault. Nulls are not rejected here
    /// and flow straight to the base.
    /// </summary>
    public OperationNotSupportedByGuest(
        string errorId,
        VimException.ErrorCategory errorCategory,
        string message,
        VimException.VimExceptionSeverity severity,
        object targetObject,
        System.Exception innerException,
        string recommendedAction,
        string connectionId,
        string dynamicType,
        List<object> dynamicPropertyInternal,
        VimException.MethodFault faultCause,
        List<VimException.LocalizableMessage> faultMessage
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
    }
}
}

/*
 * Declares a fault type derived from GuestOperationsFault that carries no data of its own. Its
 * only role is to be a distinct runtime type, so code that checks the type can tell this case
 * apart from other guest operation faults.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OperationDisabledByGuest : GuestOperationsFault {
    /// <summary>
    /// Passes all twelve arguments through unchanged and in the same order. Nothing is checked
    /// here, so null values reach the base constructor as given.
    /// </summary>
    public OperationDisabledByGuest(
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

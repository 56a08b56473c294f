/*
 * Declares a fault type derived from RuntimeFault with no fields or properties of its own. It
 * differs from its base only by its runtime type, which a handler can test for to single out this
 * case.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OperationDisallowedOnHost : RuntimeFault {
    /// <summary>
    /// Forwards all twelve arguments to the RuntimeFault constructor in their original order. No
    /// argument is validated or stored in this class.
    /// </summary>
    public OperationDisallowedOnHost(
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

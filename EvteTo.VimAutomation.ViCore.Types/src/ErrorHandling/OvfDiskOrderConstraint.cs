/*
 * Specializes the constraint fault for disk ordering without adding state. The line number travels
 * through OvfConstraint up to OvfInvalidPackage, and OvfConstraint stores the name, so LineNumber
 * and Name on an instance return those inherited fields.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// A constraint fault about disk order; it adds no fields and keeps line number and name from
    /// OvfConstraint.
    /// </summary>
    public class OvfDiskOrderConstraint : OvfConstraint {
    /// <summary>
    /// lineNumber and then name must follow the twelve common arguments; both are passed on
    /// unchanged, with no range or null check here.
    /// </summary>
    public OvfDiskOrderConstraint(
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
        List<VimException.LocalizableMessage> faultMessage,
        int lineNumber,
        string name
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                lineNumber,
                name) {
    }
}
}

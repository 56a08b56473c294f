/*
 * Groups import faults under OvfFault without adding state; OvfCpuCompatibility and
 * OvfCpuCompatibilityCheckNotSupported derive from it, so a handler for OvfImport receives both.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Base for import faults; it adds nothing and exists so handlers can catch import problems as
    /// one group.
    /// </summary>
    public class OvfImport : OvfFault {
    /// <summary>
    /// Passes the twelve common fault arguments to OvfFault unchanged and in order; subclasses call
    /// it with their common arguments and store any extra data themselves.
    /// </summary>
    public OvfImport(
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

/*
 * Groups system-side package faults under OvfFault; OvfDiskMappingNotFound derives from it and
 * stores its own disk and machine names, so this layer holds nothing beyond what OvfFault keeps.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Base for system-side package faults; it adds no fields of its own.
    /// </summary>
    public class OvfSystemFault : OvfFault {
    /// <summary>
    /// Forwards the twelve common fault arguments unchanged to OvfFault and makes no checks or
    /// assignments of its own.
    /// </summary>
    public OvfSystemFault(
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

/*
 * Declares a subtype of OvfElement with no fields of its own. It only gives the fault a distinct
 * runtime type, and the line number and name it receives are handed to OvfElement.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfDuplicateElement : OvfElement {
    /// <summary>
    /// Passes all fourteen arguments, including lineNumber and name, to OvfElement in order.
    /// Nothing is stored or checked here.
    /// </summary>
    public OvfDuplicateElement(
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

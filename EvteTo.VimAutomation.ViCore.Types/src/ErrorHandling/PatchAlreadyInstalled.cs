/*
 * Defines a fault type that adds no state of its own. It is a PatchNotApplicable subtype, and its
 * only behavior is a constructor that forwards every argument, patchID included, unchanged and in
 * the same order to the base constructor.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PatchAlreadyInstalled : PatchNotApplicable
    {
        /// <summary>
        /// Callers must supply all thirteen arguments, because there is no overload and no default
        /// value. Nothing is checked or transformed here.
        /// </summary>
        public PatchAlreadyInstalled(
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
                List<VimException.LocalizableMessage> faultMessage, 
                string patchID
                )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, patchID)
        {}
    }
}

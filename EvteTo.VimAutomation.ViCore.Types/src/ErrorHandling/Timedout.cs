/*
 * Declares a VimFault subtype with no added state, whose constructor forwards the twelve shared
 * arguments straight to VimFault. It is the base of PowerOnFtSecondaryTimedout, which stores its
 * own vm, vmName and timeout rather than passing them here.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class Timedout : VimFault
    {
        /// <summary>
        /// Subclasses must call this twelve-argument constructor, the only one defined.
        /// </summary>
        public Timedout(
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
        {}
    }
}

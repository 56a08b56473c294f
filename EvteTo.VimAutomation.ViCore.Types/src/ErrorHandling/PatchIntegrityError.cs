/*
 * Declares a PlatformConfigFault subtype with no fields or members beyond its constructor, which
 * passes all thirteen arguments, text last, straight through to the base. It differs from its base
 * only in type.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PatchIntegrityError : PlatformConfigFault
    {
        /// <summary>
        /// Nothing is validated here, so null arguments reach the base unchanged.
        /// </summary>
        public PatchIntegrityError(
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
            string text
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, text)
        {}
    }
}

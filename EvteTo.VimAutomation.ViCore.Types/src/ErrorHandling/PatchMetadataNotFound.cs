/*
 * Defines a second PatchMetadataInvalid subtype, alongside PatchMetadataCorrupted, with an
 * identical constructor shape and no added members. All fourteen arguments are forwarded in order.
 * As a result, patchID and metaData end up in the base fields and are reached through the
 * inherited PatchID and MetaData properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PatchMetadataNotFound : PatchMetadataInvalid
    {
        /// <summary>
        /// Argument order matters: patchID and metaData must come last, matching the base
        /// constructor's positions.
        /// </summary>
        public PatchMetadataNotFound(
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
            string patchID,
            List<string> metaData)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, patchID, metaData)
        {}
    }
}

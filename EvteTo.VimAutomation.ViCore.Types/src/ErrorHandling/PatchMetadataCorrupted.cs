/*
 * Defines a subtype of PatchMetadataInvalid that adds no state. Its constructor forwards all
 * fourteen arguments, ending with patchID and metaData, to the PatchMetadataInvalid constructor.
 * That constructor stores those two in its own fields and gives the rest to VimFault.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PatchMetadataCorrupted : PatchMetadataInvalid
    {
        /// <summary>
        /// PatchID and MetaData are therefore read and set through the inherited properties.
        /// </summary>
        public PatchMetadataCorrupted(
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

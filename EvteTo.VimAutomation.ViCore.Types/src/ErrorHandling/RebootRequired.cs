/*
 * Defines a VimFault that adds a single patch string. The constructor forwards the twelve shared
 * arguments to VimFault and keeps patch in a private field that is read and replaced through the
 * Patch property. Unlike the Patch fault types above, it derives from neither PatchNotApplicable
 * nor PatchMetadataInvalid.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class RebootRequired : VimFault
    {
        private string _patch;

        public RebootRequired(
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
            string patch
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Null or empty patch values are stored unchanged.
            _patch = patch;
        }

        public string Patch
        {
            get { return _patch; }
            set { _patch = value; }
        }
    }
}

/*
 * Represents an InvalidState fault that also carries a text string. The constructor sends the
 * twelve shared arguments to InvalidState and stores text itself. Unlike the text in
 * PatchInstallFailed, this value lives in a field of this class and is reached through Text.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class QuestionPending : InvalidState
    {
        private string _text;

        public QuestionPending(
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
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Null or empty text is accepted and returned unchanged by Text.
            _text = text;
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}

/*
 * Defines a VimFault that adds one list of untyped objects. The constructor forwards the twelve
 * shared arguments to VimFault and keeps failureInternal, which FailureInternal returns and
 * replaces.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class ProfileUpdateFailed : VimFault
    {
        /// <summary>
        /// Elements are typed object, so consumers must cast each one. This class never inspects
        /// them.
        /// </summary>
        private List<object> _failureInternal;

        public ProfileUpdateFailed(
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
            List<object> failureInternal
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // The list is kept by reference, and a null or empty list is stored as is.
            _failureInternal = failureInternal;
        }

        public List<object> FailureInternal
        {
            get { return _failureInternal; }
            set { _failureInternal = value; }
        }
    }
}

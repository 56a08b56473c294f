/*
 * Defines a VimFault subtype that adds nothing but a type. GuestAuthenticationChallenge,
 * GuestComponentsOutOfDate, GuestOperationsUnavailable, GuestPermissionDenied and
 * GuestProcessNotFound derive from it, so an is-check against it matches all of those.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class GuestOperationsFault : VimFault
    {
        /// <summary>
        /// Forwards its twelve arguments to VimFault in the same order. The five subclasses named
        /// above call it with that exact order, so a change to this signature must be made in each
        /// of them.
        /// </summary>
        public GuestOperationsFault(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}

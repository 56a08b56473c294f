/*
 * Defines a GuestOperationsFault subtype with no fields, so it can be told apart from its base
 * only by its runtime type. Its constructor forwards the twelve common fault arguments unchanged.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class GuestOperationsUnavailable : GuestOperationsFault
    {
        /// <summary>
        /// No argument is checked or defaulted, so nulls for targetObject, innerException and the
        /// other reference parameters reach the base as given.
        /// </summary>
        public GuestOperationsUnavailable(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}

/*
 * Defines a stateless RuntimeFault subtype whose constructor, unlike the others here, gives
 * defaults to nine of its twelve parameters. HostAccessRestrictedToManagementServer derives from
 * it.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class NotSupported : RuntimeFault
    {
        /// <summary>
        /// Only errorId, errorCategory and message are required. For example, new
        /// NotSupported("id", category, "msg") reaches RuntimeFault with severity
        /// VimExceptionSeverity.Error and the other eight arguments null.
        /// </summary>
        public NotSupported(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity = VimExceptionSeverity.Error, object targetObject = null, Exception innerException = null, string recommendedAction = null, string connectionId = null, string dynamicType = null, List<object> dynamicPropertyInternal = null, MethodFault faultCause = null, List<LocalizableMessage> faultMessage = null) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}

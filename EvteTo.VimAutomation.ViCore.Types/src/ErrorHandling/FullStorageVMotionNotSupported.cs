/*
 * Defines an error type that extends MigrationFeatureNotSupported and adds no fields of its own.
 * Its only member is a constructor that passes fifteen arguments straight through to that base.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FullStorageVMotionNotSupported : MigrationFeatureNotSupported
    {
        /// <summary>
        /// The last three parameters, atSourceHost, failedHostName and failedHost, follow the
        /// twelve common ones and are forwarded in the same positions. The two trailing strings
        /// share a type, so swapping them at a call site compiles and silently exchanges their
        /// values at the base.
        /// </summary>
        public FullStorageVMotionNotSupported(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, bool atSourceHost, string failedHostName, string failedHost) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, atSourceHost, failedHostName, failedHost)
        {
        }
    }
}

/*
 * Exception for provider path errors. It forwards all its arguments to VimException and adds a
 * fixed Informational severity, so code that throws this type never chooses the severity.
 */
using System;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Cmdlets.Provider.Exceptions
{
    public class PathException : VimException
    {
        public PathException(string errorId, ErrorCategory errorCategory, string message, object targetObject, Exception innerException, string recommendedAction, string connectionId)
            : base(errorId, errorCategory, message, VimExceptionSeverity.Informational, targetObject, innerException, recommendedAction, connectionId)
        {
        }
    }
}

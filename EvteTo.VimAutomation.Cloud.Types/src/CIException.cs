/*
 * Defines the common base for the cloud exception types; it forwards every argument unchanged to
 * VimException, and all but the first three constructor arguments are optional.
 */
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Types.V1
{
    public class CIException : VimException
    {
        public CIException(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity = VimExceptionSeverity.NonCritical, object targetObject = null, System.Exception innerException = null, string recommendedAction = null, string connectionId = null) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
        {
        }
    }
}

/*
 * A failed connection to a cloud server is reported as this CIException subclass, which has no
 * state of its own.
 */
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Types.V1
{
    /// <summary>
    /// Represents an error of a connection to a cloud server.
    /// </summary>
    public class CIServerConnectionException : CIException
    {
        /// <summary>
        /// Every argument is required here, unlike the base, which defaults severity to NonCritical
        /// and the last four arguments to null.
        /// </summary>
        public CIServerConnectionException(string errorId,
            ErrorCategory errorCategory,
            string message,
            VimExceptionSeverity severity,
            object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
        {
        }
    }
}

using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Base class for all server-level exceptions.
    /// </summary>
    public abstract class CIServerException : CIException
    {
        /// <summary>
        ///  Access to the extension data of the CIServer object associated with this error.
        /// </summary>
        public abstract object ExtensionData { get; }

        /// <summary>
        /// Abstract; subclasses supply ExtensionData. All arguments are passed unchanged.
        /// </summary>
        protected CIServerException(string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId)
            : base(errorId, errorCategory, message, severity,
            targetObject, innerException, recommendedAction, connectionId)
        {
        }
    }
}

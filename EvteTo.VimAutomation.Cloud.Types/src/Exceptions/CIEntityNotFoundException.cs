/*
 * Declares an abstract base for not-found errors about cloud entities; each concrete subclass must
 * supply the entity's identifier through Id, while all error details pass straight to CIException.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    public abstract class CIEntityNotFoundException : CIException
    {
        /// <summary>
        /// The unique identifier of the entity.
        /// </summary>
        public abstract string Id { get; }

        /// <summary>
        /// Protected, so only subclasses can build one; no argument has a default.
        /// </summary>
        protected CIEntityNotFoundException(string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId)
        {
        }
    }
}

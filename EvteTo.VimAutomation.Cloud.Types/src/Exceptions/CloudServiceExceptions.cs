/*
 * Groups three cloud exception types built on CIException: a concrete one for denied access, and
 * two abstract bases for an access control rule that is missing or already exists. None adds
 * fields or checks; each constructor forwards all eight arguments to the base unchanged.
 */
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Concrete, so callers can throw it directly with any error category and message they choose.
    /// </summary>
    public class AccessDeniedException : CIException
    {
        public AccessDeniedException(string errorId,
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

    /// <summary>
    /// Abstract with a protected constructor, so it can only be raised through a subclass.
    /// </summary>
    public abstract class CIAccessControlRuleNotFoundException : CIException
    {
        protected CIAccessControlRuleNotFoundException(
            string errorId,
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

    /// <summary>
    /// Abstract like the not-found rule type, so a subclass must be defined before it can be
    /// thrown.
    /// </summary>
    public abstract class CIAccessControlRuleAlreadyExistsException : CIException
    {
        protected CIAccessControlRuleAlreadyExistsException(
            string errorId,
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

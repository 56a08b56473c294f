using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when a system operation is invoked but it is available only on the provider side.
    /// </summary>
    public class CIInvalidSystemOperationException : CIException
    {
        private readonly string _operation;

        /// <summary>
        /// The recommended action is always the shared invalid-operation resource string.
        /// </summary>
        public CIInvalidSystemOperationException(string operation,
            string errorId, object targetObject, System.Exception innerException, string connectionId)
            : base(errorId, VimException.ErrorCategory.InvalidOperation,
            string.Format(VM.Core_Types_SystemOperationUnavailable, operation),
            VimException.VimExceptionSeverity.NonCritical, targetObject, innerException,
            VM.Cloud_Types_InvalidOperationAction, connectionId)
        {
            _operation = operation;
        }

        /// <summary>
        /// Name of the system operation that is not available on the client side.
        /// </summary>
        public string Operation
        {
            get { return _operation; }
        }
    }
}

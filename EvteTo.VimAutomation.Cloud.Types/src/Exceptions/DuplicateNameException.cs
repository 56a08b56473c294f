/*
 * Reports a name already in use, building its message from a resource format string filled with
 * the name and the entity type.
 */
using Vim = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
using VM = EvteTo.VimAutomation.Cloud.Types.Resources.Strings;

namespace EvteTo.VimAutomation.Cloud.Types.V1.Exceptions
{
    /// <summary>
    /// Represents an error that occurs when given duplicated name..
    /// </summary>
    public class DuplicateNameException : CIException
    {
        /// <summary>
        /// Category is fixed as InvalidArgument and severity as NonCritical; target, inner
        /// exception and recommended action are null.
        /// </summary>
        public DuplicateNameException(
            string errorId,
            string name,
            string entityType,
            string connectionId)
            : base(errorId, Vim.ErrorCategory.InvalidArgument, string.Format(VM.Core_Types_DuplicateNameException, name, entityType),
            Vim.VimExceptionSeverity.NonCritical, null, null, null, connectionId)
        {
        }
    }
}

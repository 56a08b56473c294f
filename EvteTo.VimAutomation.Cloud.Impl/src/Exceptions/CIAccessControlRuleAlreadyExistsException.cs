/*
 * Raised when an access control rule to be created already exists. It fixes the error id, the
 * InvalidOperation category and Error severity, and passes the caller's message, entity id and
 * connection id to the base type, with the two remaining arguments null.
 */
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions {
   /// <summary>
   /// Exceptions that indicates attempt to create a duplicate AccessControlRule
   /// </summary>
   public class CIAccessControlRuleAlreadyExistsException : EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.CIAccessControlRuleAlreadyExistsException {
      public CIAccessControlRuleAlreadyExistsException(string message, string entityId, string connectionId)
         : base(
            "CloudImpl_CIAccessControlRule_AlreadyExists",
            ErrorCategory.InvalidOperation,
            message,
            VimExceptionSeverity.Error,
            entityId,
            null,
            null,
            connectionId) {
      }
   }
}

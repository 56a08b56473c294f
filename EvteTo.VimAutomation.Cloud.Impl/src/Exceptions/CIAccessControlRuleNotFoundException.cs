/*
 * Raised when an access control rule cannot be found. It fixes the error id, the ObjectNotFound
 * category and Error severity, and passes the caller's message, entity id and connection id on to
 * the base type.
 */
using EvteTo.VimAutomation.Cloud.Impl.Resources;
using EvteTo.VimAutomation.Cloud.Types.V1.Exceptions;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.Cloud.Impl.V1.Exceptions {
   /// <summary>
   /// Exception that indicates that an AccessControlRule is missing
   /// </summary>
   public class CIAccessControlRuleNotFoundException : EvteTo.VimAutomation.Cloud.Types.V1.Exceptions.CIAccessControlRuleNotFoundException {
      public CIAccessControlRuleNotFoundException(string message, string entityId, string connectionId)
         : base(
            "CloudImpl_CIAccessControlRule_NotFound",
            ErrorCategory.ObjectNotFound,
            message,
            VimExceptionSeverity.Error,
            entityId,
            null,
            null,
            connectionId) {
      }
   }
}

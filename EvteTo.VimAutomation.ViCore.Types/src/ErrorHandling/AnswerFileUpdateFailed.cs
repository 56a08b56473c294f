/*
 * Extends VimFault with a list of failure entries typed as object. The list is the last
 * constructor argument, after the twelve passed to the base fault.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AnswerFileUpdateFailed : VimFault
   {
      /// <summary>
      /// The elements are plain objects, so readers must cast each entry, and the list reference is
      /// kept as given, not copied.
      /// </summary>
      private List<object> _failureInternal;

      public AnswerFileUpdateFailed(string errorId, ErrorCategory errorCategory, string message,
                                    VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                                    string recommendedAction, string connectionId, string dynamicType,
                                    List<object> dynamicPropertyInternal, MethodFault faultCause,
                                    List<LocalizableMessage> faultMessage, List<object> failureInternal) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _failureInternal = failureInternal;
      }

      public List<object> FailureInternal
      {
         get => _failureInternal;
         // The setter swaps the whole list reference, and null is allowed.
         set => _failureInternal = value;
      }
   }
}

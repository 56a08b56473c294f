/*
 * Gives a distinct HostConfigFault subtype with no fields of its own. The constructor forwards its
 * twelve arguments in the same order to the base, so everything it reports, from message to fault
 * cause, lives in the base fault, and only the type identifies this case.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AdminNotDisabled : HostConfigFault
   {
      public AdminNotDisabled(string errorId, ErrorCategory errorCategory, string message,
                              VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                              string recommendedAction, string connectionId, string dynamicType,
                              List<object> dynamicPropertyInternal, MethodFault faultCause,
                              List<LocalizableMessage> faultMessage) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

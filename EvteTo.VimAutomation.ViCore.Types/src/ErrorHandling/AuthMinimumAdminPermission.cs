/*
 * Adds a VimFault subtype with no state of its own. The constructor passes its twelve arguments
 * straight to VimFault, so the fault's text, category, severity and cause are all held by the
 * base, and only the type marks this particular condition.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AuthMinimumAdminPermission : VimFault
   {
      public AuthMinimumAdminPermission(string errorId, ErrorCategory errorCategory, string message,
                                        VimExceptionSeverity severity, object targetObject,
                                        System.Exception innerException, string recommendedAction, string connectionId,
                                        string dynamicType, List<object> dynamicPropertyInternal,
                                        MethodFault faultCause, List<LocalizableMessage> faultMessage) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

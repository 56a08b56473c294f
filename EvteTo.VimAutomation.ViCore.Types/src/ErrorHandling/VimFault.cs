/*
 * Sits between MethodFault and the fault classes built on it, adding no fields. Its constructor
 * forwards the twelve shared arguments, from the error id through the fault messages, to
 * MethodFault in the same order.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class VimFault : MethodFault
   {
      public VimFault(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity,
                      object targetObject, System.Exception innerException, string recommendedAction, string connectionId,
                      string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause,
                      List<LocalizableMessage> faultMessage) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

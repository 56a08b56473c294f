/*
 * Represents a VAppPropertyFault for a missing network IP configuration. Its constructor signature
 * matches MissingIpPool, and like that type it forwards the five property strings to the base and
 * stores nothing itself.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MissingNetworkIpConfig : VAppPropertyFault
   {
      /// <summary>
      /// Forwards the twelve shared arguments plus id, category, label, type and value, in that
      /// order, to VAppPropertyFault.
      /// </summary>
      public MissingNetworkIpConfig(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string id, string category, string label, string type, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, id, category, label, type, value)
      {
      }
   }
}

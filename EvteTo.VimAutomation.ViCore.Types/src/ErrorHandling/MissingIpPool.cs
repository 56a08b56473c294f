/*
 * Represents a VAppPropertyFault for a missing IP pool. It keeps no state of its own, and the five
 * property-description strings go to the base.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MissingIpPool : VAppPropertyFault
   {
      /// <summary>
      /// Forwards the twelve shared arguments and id, category, label, type and value, in that
      /// order, to VAppPropertyFault. The body is empty.
      /// </summary>
      public MissingIpPool(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string id, string category, string label, string type, string value) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, id, category, label, type, value)
      {
      }
   }
}

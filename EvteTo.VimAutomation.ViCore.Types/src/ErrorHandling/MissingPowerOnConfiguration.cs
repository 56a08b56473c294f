/*
 * Represents a VAppConfigFault for a missing power-on configuration. It carries no fields and
 * differs from the power-off type only in its class.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MissingPowerOnConfiguration : VAppConfigFault
   {
      /// <summary>
      /// Forwards the twelve shared arguments unchanged to VAppConfigFault, and the body is empty.
      /// </summary>
      public MissingPowerOnConfiguration(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

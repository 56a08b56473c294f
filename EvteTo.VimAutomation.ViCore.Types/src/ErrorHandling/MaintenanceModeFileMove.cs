/*
 * Represents a MigrationFault for a maintenance-mode file move. It carries no fields beyond the
 * shared ones, so its type alone marks the case for code that catches MigrationFault.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{ 
   public class MaintenanceModeFileMove : MigrationFault
   {
      /// <summary>
      /// Forwards all twelve arguments to MigrationFault unchanged. The body is empty.
      /// </summary>
      public MaintenanceModeFileMove(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

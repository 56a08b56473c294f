/*
 * Represents a MigrationFault for disabled migration. It adds no state, so everything it reports
 * comes through the shared fault arguments.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MigrationDisabled : MigrationFault
   {
      /// <summary>
      /// Passes the twelve arguments unchanged to MigrationFault, and the body is empty.
      /// </summary>
      public MigrationDisabled(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

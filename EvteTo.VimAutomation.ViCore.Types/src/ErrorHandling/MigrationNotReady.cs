/*
 * Represents a MigrationFault for a migration that is not ready. It carries one reason string
 * alongside the shared fault data, settable after construction.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MigrationNotReady : MigrationFault
   {
      /// <summary>
      /// Free text, held exactly as given.
      /// </summary>
      private string _reason;

      /// <summary>
      /// Forwards the twelve shared arguments to MigrationFault, then stores reason without any
      /// check.
      /// </summary>
      public MigrationNotReady(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string reason) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _reason = reason;
      }

      /// <summary>
      /// The setter lets the reason be replaced later.
      /// </summary>
      public string Reason
      {
         get => _reason;
         set => _reason = value;
      }
   }
}

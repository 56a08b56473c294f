/*
 * Represents a RuntimeFault for a method that is already disabled. It adds one string, the source
 * id, stored as passed and exposed through a read-write property.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MethodAlreadyDisabledFault : RuntimeFault
   {
      /// <summary>
      /// The text is held as given, with no format check.
      /// </summary>
      private string _sourceId;

      /// <summary>
      /// Forwards the twelve shared arguments to RuntimeFault, then stores sourceId, with null or
      /// empty accepted.
      /// </summary>
      public MethodAlreadyDisabledFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string sourceId) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _sourceId = sourceId;
      }

      /// <summary>
      /// The public setter lets the id be replaced after construction.
      /// </summary>
      public string SourceId
      {
         get => _sourceId;
         set => _sourceId = value;
      }
   }
}

/*
 * Represents a VimFault for an exceeded limit. It records which property hit the limit and the
 * limit itself, both given to the constructor and both changeable through public setters.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class LimitExceeded : VimFault
   {
      private string _property;
      /// <summary>
      /// Nullable, so "no limit given" (null) stays distinct from a limit of 0.
      /// </summary>
      private int? _limit;

      /// <summary>
      /// Passes the shared twelve arguments to VimFault, then stores property and limit as given. A
      /// null limit stays null and is not turned into zero.
      /// </summary>
      public LimitExceeded(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string property, int? limit) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _property = property;
         _limit = limit;
      }

      public string Property
      {
         get => _property;
         set => _property = value;
      }

      /// <summary>
      /// Callers must test HasValue before reading the number.
      /// </summary>
      public int? Limit
      {
         get => _limit;
         set => _limit = value;
      }
   }
}

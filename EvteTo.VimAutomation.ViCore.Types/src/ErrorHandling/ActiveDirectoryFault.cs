/*
 * Extends VimFault with an optional numeric error code. Every other constructor argument passes
 * straight to the base fault, and InvalidCAMServer builds on this class.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class ActiveDirectoryFault : VimFault
   {
      /// <summary>
      /// This is nullable, so a fault that carries no code holds null rather than zero.
      /// </summary>
      private int? _errorCode;

      public ActiveDirectoryFault(string errorId, ErrorCategory errorCategory, string message,
                                  VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                                  string recommendedAction, string connectionId, string dynamicType,
                                  List<object> dynamicPropertyInternal, MethodFault faultCause,
                                  List<LocalizableMessage> faultMessage, int? errorCode) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction,
              connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _errorCode = errorCode;
      }

      public int? ErrorCode
      {
         get => _errorCode;
         // The setter lets the code be changed on an existing fault after construction.
         set => _errorCode = value;
      }
   }
}

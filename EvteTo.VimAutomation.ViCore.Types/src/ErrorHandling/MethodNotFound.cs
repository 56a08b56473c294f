/*
 * Represents an InvalidRequest fault for a method that cannot be found. It records the receiver
 * and the method name as two strings given to the constructor and exposed through read-write
 * properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MethodNotFound : InvalidRequest
   {
      /// <summary>
      /// Both strings are stored as passed, with no lookup against real receivers or methods.
      /// </summary>
      private string _receiver;
      private string _method;

      /// <summary>
      /// Forwards the twelve shared arguments to InvalidRequest, then stores receiver and method.
      /// Either may be null or empty.
      /// </summary>
      public MethodNotFound(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string receiver, string method) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         _receiver = receiver;
         _method = method;
      }

      public string Receiver
      {
         get => _receiver;
         set => _receiver = value;
      }

      /// <summary>
      /// The public setter lets the method name be changed after construction.
      /// </summary>
      public string Method
      {
         get => _method;
         set => _method = value;
      }
   }
}

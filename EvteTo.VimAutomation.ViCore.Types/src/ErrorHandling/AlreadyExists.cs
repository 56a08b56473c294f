/*
 * Extends VimFault directly, not a host or migration fault, and records the name of the item that
 * already exists. The base receives the first twelve constructor arguments.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AlreadyExists : VimFault
   {
      private string _name;

      public AlreadyExists(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity,
                           object targetObject, System.Exception innerException, string recommendedAction,
                           string connectionId, string dynamicType, List<object> dynamicPropertyInternal,
                           MethodFault faultCause, List<LocalizableMessage> faultMessage, string name) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         // The name is stored as given, and nothing checks it for null or emptiness.
         _name = name;
      }

      public string Name
      {
         get => _name;
         set => _name = value;
      }
   }
}

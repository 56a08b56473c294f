/*
 * Extends HostConnectFault with a single name string. The twelve leading constructor arguments go
 * unchanged to the base fault, and the final one is stored for the Name property.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AlreadyConnected : HostConnectFault
   {
      private string _name;

      public AlreadyConnected(string errorId, ErrorCategory errorCategory, string message,
                              VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                              string recommendedAction, string connectionId, string dynamicType,
                              List<object> dynamicPropertyInternal, MethodFault faultCause,
                              List<LocalizableMessage> faultMessage, string name) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         // The name is stored without a check, so Name may be null or empty if the caller passed
         // that.
         _name = name;
      }

      public string Name
      {
         get => _name;
         // The name is writable after construction.
         set => _name = value;
      }
   }
}

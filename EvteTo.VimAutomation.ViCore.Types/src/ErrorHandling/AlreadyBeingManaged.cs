/*
 * Extends HostConnectFault with the IP address string of the host involved. The first twelve
 * constructor arguments go to the base fault and the last one is kept here.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AlreadyBeingManaged : HostConnectFault
   {
      private string _ipAddress;

      public AlreadyBeingManaged(string errorId, ErrorCategory errorCategory, string message,
                                 VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                                 string recommendedAction, string connectionId, string dynamicType,
                                 List<object> dynamicPropertyInternal, MethodFault faultCause,
                                 List<LocalizableMessage> faultMessage, string ipAddress) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         // The address is kept as a plain string with no format check, so any text or null is
         // accepted.
         _ipAddress = ipAddress;
      }

      public string IpAddress
      {
         get => _ipAddress;
         // The address can be replaced after construction.
         set => _ipAddress = value;
      }
   }
}

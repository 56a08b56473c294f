/*
 * Extends ActiveDirectoryFault with a CAM server string. Of its fourteen constructor arguments,
 * thirteen, including the nullable error code, go to the base, and the last is kept here.
 * CAMServerRefusedConnection derives from this class and relies on this constructor to store both
 * values.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class InvalidCAMServer : ActiveDirectoryFault
   {
      private string _camServer;

      public InvalidCAMServer(string errorId, ErrorCategory errorCategory, string message,
                              VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                              string recommendedAction, string connectionId, string dynamicType,
                              List<object> dynamicPropertyInternal, MethodFault faultCause,
                              List<LocalizableMessage> faultMessage, int? errorCode, string camServer) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage, errorCode)
      {
         // The server string is stored unchecked, and null is allowed.
         _camServer = camServer;
      }

      public string CamServer
      {
         get => _camServer;
         set => _camServer = value;
      }
   }
}

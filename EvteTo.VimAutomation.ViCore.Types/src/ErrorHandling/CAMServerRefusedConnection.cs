/*
 * Specialises InvalidCAMServer without storing anything new. The constructor sends all fourteen
 * arguments up the chain, including the optional error code and the CAM server string.
 * InvalidCAMServer keeps the server and ActiveDirectoryFault keeps the code.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class CAMServerRefusedConnection : InvalidCAMServer
   {
      public CAMServerRefusedConnection(string errorId, ErrorCategory errorCategory, string message,
                                        VimExceptionSeverity severity, object targetObject,
                                        System.Exception innerException, string recommendedAction, string connectionId,
                                        string dynamicType, List<object> dynamicPropertyInternal,
                                        MethodFault faultCause, List<LocalizableMessage> faultMessage, int? errorCode,
                                        string camServer) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage, errorCode, camServer)
      {
      }
   }
}

/*
 * Extends HostConnectFault with three details of a failed agent install: a reason, an optional
 * status code and the installer's output. The first twelve constructor arguments go to the base
 * fault and the last three fill these fields. Each field can be read and written after
 * construction.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class AgentInstallFailed : HostConnectFault
   {
      private string _reason;
      /// <summary>
      /// This is nullable so that an absent status code stays null instead of reading as zero.
      /// </summary>
      private int? _statusCode;
      private string _installerOutput;

      public AgentInstallFailed(string errorId, ErrorCategory errorCategory, string message,
                                VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                                string recommendedAction, string connectionId, string dynamicType,
                                List<object> dynamicPropertyInternal, MethodFault faultCause,
                                List<LocalizableMessage> faultMessage, string reason, int? statusCode,
                                string installerOutput) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         // No argument is checked, so null strings and a null status code are stored as they are.
         _reason = reason;
         _statusCode = statusCode;
         _installerOutput = installerOutput;
      }

      public string Reason
      {
         get => _reason;
         set => _reason = value;
      }

      public int? StatusCode
      {
         get => _statusCode;
         set => _statusCode = value;
      }

      public string InstallerOutput
      {
         get => _installerOutput;
         set => _installerOutput = value;
      }
   }
}

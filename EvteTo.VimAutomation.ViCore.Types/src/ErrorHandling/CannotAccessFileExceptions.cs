/*
 * Declares FileFault, which adds a file string to VimFault, and CannotAccessFile, which derives
 * from it and adds nothing. The file value enters as the last constructor argument:
 * CannotAccessFile passes it up so FileFault stores it, and the other twelve arguments go on to
 * VimFault.
 */
using System.Collections.Generic;
using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class FileFault : VimFault
   {
      private string _file;

      public FileFault(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity,
                       object targetObject, System.Exception innerException, string recommendedAction,
                       string connectionId, string dynamicType, List<object> dynamicPropertyInternal,
                       MethodFault faultCause, List<LocalizableMessage> faultMessage, string file) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
         // The file string is stored without any check, so File may be null or an empty string.
         _file = file;
      }

      public string File
      {
         get => _file;
         set => _file = value;
      }
   }

   /// <summary>
   /// Handlers that catch FileFault also receive this type, which exposes the same File property
   /// through its base.
   /// </summary>
   public class CannotAccessFile : FileFault
   {
      public CannotAccessFile(string errorId, ErrorCategory errorCategory, string message,
                              VimExceptionSeverity severity, object targetObject, System.Exception innerException,
                              string recommendedAction, string connectionId, string dynamicType,
                              List<object> dynamicPropertyInternal, MethodFault faultCause,
                              List<LocalizableMessage> faultMessage, string file) :
         base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId,
              dynamicType, dynamicPropertyInternal, faultCause, faultMessage, file)
      {
      }
   }
}

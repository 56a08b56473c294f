/*
 * Represents a VmConfigFault for memory hot plug that is not supported. It adds nothing to the
 * shared fault data, so code can single the case out only by its type.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MemoryHotPlugNotSupported : VmConfigFault
   {
      /// <summary>
      /// Forwards the twelve shared arguments to VmConfigFault, and the body is empty.
      /// </summary>
      public MemoryHotPlugNotSupported(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

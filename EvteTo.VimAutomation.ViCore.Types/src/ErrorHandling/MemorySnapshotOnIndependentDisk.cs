/*
 * Represents a SnapshotFault for a memory snapshot taken on an independent disk. It carries no
 * fields of its own, only the shared fault data passed to its base.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   public class MemorySnapshotOnIndependentDisk : SnapshotFault
   {
      /// <summary>
      /// Hands all twelve arguments to SnapshotFault unchanged, and the body is empty.
      /// </summary>
      public MemorySnapshotOnIndependentDisk(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
   }
}

/*
 * Represents a VM monitor that is incompatible with fault tolerance, directly under the general
 * VimFault base. It adds no data; it exists only to give this failure its own type.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmMonitorIncompatibleForFaultTolerance : VimFault
   {
      /// <summary>
      /// Forwards all twelve shared fault arguments to the base constructor unchanged. Callers can
      /// detect this failure only by checking its class.
      /// </summary>
      public VmMonitorIncompatibleForFaultTolerance(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }



   }
}

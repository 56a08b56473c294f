/*
 * Represents a host power operation that failed because a vMotion interface is not enabled. It
 * adds no data and only distinguishes the case by type.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
               public class VmotionInterfaceNotEnabled : HostPowerOpFailed
   {
      /// <summary>
      /// All twelve shared fault arguments go unchanged to the host-power-op-failed base
      /// constructor, and nothing is stored here.
      /// </summary>
      public VmotionInterfaceNotEnabled(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }



   }
}

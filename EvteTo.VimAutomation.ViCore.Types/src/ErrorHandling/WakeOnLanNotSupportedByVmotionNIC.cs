/*
 * Defines a fault type derived from HostPowerOpFailed that adds no fields or properties, so code
 * can tell this failure apart only by catching or checking for this type.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Object wrapping a VimException instance. This class is used to report
   /// error while invoking a cmdlet.
   /// </summary>
   public class WakeOnLanNotSupportedByVmotionNIC : HostPowerOpFailed
   {
      #region Constructor

      /// <summary>
      /// Forwards all twelve arguments unchanged to HostPowerOpFailed. Each one is required,
      /// severity included, and the constructor body does no further work.
      /// </summary>
      public WakeOnLanNotSupportedByVmotionNIC(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
         : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
      {
      }
      #endregion
   }
}

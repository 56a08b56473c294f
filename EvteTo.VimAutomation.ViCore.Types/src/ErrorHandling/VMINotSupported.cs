/*
 * Declares a DeviceNotSupported subtype that adds no state. The constructor accepts the twelve
 * shared fault values and the strings device and reason, and forwards all fourteen to the
 * DeviceNotSupported constructor in that order.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Device and reason are both strings, so the compiler cannot catch them being swapped in the
   /// base call. This class stores neither of them.
   /// </summary>
   public class VMINotSupported : DeviceNotSupported
   {
     

        /// <summary>
        /// Initializes a new instance of the VMINotSupported class.
        /// </summary>
        #region constructor
        public VMINotSupported
        (
              System.String errorId,
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
              System.String message,
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
              Object targetObject,
              Exception innerException,
              String recommendedAction,
              String connectionId,
              string dynamicType,
              List<object> dynamicPropertyInternal,
              EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
              List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage>  faultMessage,
              System.String device,
              System.String reason
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage , device, reason)
        {
            
        }

        #endregion
    }
}

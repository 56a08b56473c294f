/*
 * Declares a CannotAccessNetwork subtype that keeps no state. The constructor receives the twelve
 * shared fault values along with device, backing and connected, and forwards all fifteen, in
 * order, to the CannotAccessNetwork constructor.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// The parameter list matches VMOnConflictDVPort exactly, so code that builds one of these must
   /// choose the type deliberately. The device and backing strings sit next to each other, so
   /// swapping them compiles without warning.
   /// </summary>
   public class VMOnVirtualIntranet : CannotAccessNetwork
   {
     

        /// <summary>
        /// Initializes a new instance of the VMOnVirtualIntranet class.
        /// </summary>
        #region constructor
        public VMOnVirtualIntranet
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
              System.String backing,
              System.Boolean connected
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage , device, backing, connected)
        {
            
        }

        #endregion
    }
}

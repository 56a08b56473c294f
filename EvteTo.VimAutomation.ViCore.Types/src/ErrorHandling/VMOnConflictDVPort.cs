/*
 * Defines a CannotAccessNetwork subtype with no fields of its own. Its constructor takes the
 * twelve common fault arguments plus device, backing and a connected flag, and passes all fifteen
 * to the CannotAccessNetwork constructor unchanged.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Its constructor has the same shape as VMOnVirtualIntranet's, so only the runtime type tells
   /// the two apart. Neither class stores device, backing or connected itself.
   /// </summary>
   public class VMOnConflictDVPort : CannotAccessNetwork
   {
     

        /// <summary>
        /// Initializes a new instance of the VMOnConflictDVPort class.
        /// </summary>
        #region constructor
        public VMOnConflictDVPort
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

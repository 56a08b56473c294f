/*
 * Defines a VmConfigFault subtype with no fields of its own. Its one constructor passes the twelve
 * standard fault arguments, unchanged and in order, to the VmConfigFault constructor, so the class
 * contributes only a distinct type.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Type checks against VmConfigFault also match this type, so code that handles this case on its
   /// own must test for VAppNotRunning before testing for its base.
   /// </summary>
   public class VAppNotRunning : VmConfigFault
   {
     

        /// <summary>
        /// Initializes a new instance of the VAppNotRunning class.
        /// </summary>
        #region constructor
        public VAppNotRunning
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
              List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage>  faultMessage
              
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage )
        {
            
        }

        #endregion
    }
}

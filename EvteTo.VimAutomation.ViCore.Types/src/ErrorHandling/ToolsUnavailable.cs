/*
 * Declares a VimFault subtype with no fields or members beyond its constructor. The constructor
 * takes the twelve shared fault arguments, from errorId through faultMessage, and forwards each
 * one unchanged to the VimFault constructor, leaving its own body empty.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Callers can identify this case only by its type, since it stores nothing extra. A new field
   /// would need both a constructor parameter and an assignment in the empty body.
   /// </summary>
   public class ToolsUnavailable : VimFault
   {
     

        /// <summary>
        /// Initializes a new instance of the ToolsUnavailable class.
        /// </summary>
        #region constructor
        public ToolsUnavailable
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

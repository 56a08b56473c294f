/*
 * Defines a subtype of VmToolsUpgradeFault that carries no data of its own. The constructor
 * accepts the standard twelve fault values and passes them by position to the VmToolsUpgradeFault
 * constructor, and does nothing else in its body.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// As a subclass, an instance also matches any type check made against VmToolsUpgradeFault or
   /// its ancestors, while a check for this exact type singles out this case.
   /// </summary>
   public class ToolsUpgradeCancelled : VmToolsUpgradeFault
   {
     

        /// <summary>
        /// Initializes a new instance of the ToolsUpgradeCancelled class.
        /// </summary>
        #region constructor
        public ToolsUpgradeCancelled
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

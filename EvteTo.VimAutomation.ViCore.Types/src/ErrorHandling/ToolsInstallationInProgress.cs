/*
 * Defines a fault type under MigrationFault that adds no state of its own. Its one constructor
 * takes the twelve values common to these fault types and passes them straight to the
 * MigrationFault constructor in the same order, so whatever an instance reports comes from there.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Only the runtime type separates this fault from its MigrationFault base. The argument list is
   /// positional and several neighbouring parameters are strings, so reordering them would still
   /// compile but would put values in the wrong places.
   /// </summary>
   public class ToolsInstallationInProgress : MigrationFault
   {
     

        /// <summary>
        /// Initializes a new instance of the ToolsInstallationInProgress class.
        /// </summary>
        #region constructor
        public ToolsInstallationInProgress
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

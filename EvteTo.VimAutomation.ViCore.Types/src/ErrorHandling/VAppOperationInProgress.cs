/*
 * Declares a RuntimeFault subtype that stores nothing extra. The constructor receives the twelve
 * shared fault values and forwards each one to the RuntimeFault constructor, leaving its own body
 * empty.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// This type shares RuntimeFault as its base with UnexpectedFault, but unlike that type it keeps
   /// no fault name or nested MethodFault. Its runtime type is the only information it adds.
   /// </summary>
   public class VAppOperationInProgress : RuntimeFault
   {
     

        /// <summary>
        /// Initializes a new instance of the VAppOperationInProgress class.
        /// </summary>
        #region constructor
        public VAppOperationInProgress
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

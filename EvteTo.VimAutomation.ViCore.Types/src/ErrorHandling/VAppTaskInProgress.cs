/*
 * Defines a TaskInProgress subtype with no fields of its own. Its constructor takes the twelve
 * common fault values plus a task string and passes all thirteen to the TaskInProgress
 * constructor, so this class keeps no copy of task.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// The task argument is the last positional value in the base call, so any change to the
   /// TaskInProgress parameter list has to be mirrored here.
   /// </summary>
   public class VAppTaskInProgress : TaskInProgress
   {
     

        /// <summary>
        /// Initializes a new instance of the VAppTaskInProgress class.
        /// </summary>
        #region constructor
        public VAppTaskInProgress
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
              System.String task
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage , task)
        {
            
        }

        #endregion
    }
}

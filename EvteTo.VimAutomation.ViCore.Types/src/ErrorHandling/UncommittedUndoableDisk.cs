/*
 * Declares a MigrationFault subtype whose only member is a constructor. All twelve constructor
 * arguments, including the inner exception, the fault cause and the localizable message list, go
 * unchanged to the MigrationFault constructor, so the type adds a distinct identity but no extra
 * state.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Any value passed, null included, reaches the base exactly as given, because this constructor
   /// neither checks nor alters its arguments before the base call.
   /// </summary>
   public class UncommittedUndoableDisk : MigrationFault
   {
     

        /// <summary>
        /// Initializes a new instance of the UncommittedUndoableDisk class.
        /// </summary>
        #region constructor
        public UncommittedUndoableDisk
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

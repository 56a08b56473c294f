/*
 * Declares a MigrationFeatureNotSupported subtype with no state of its own. Its constructor
 * receives the twelve shared fault values plus atSourceHost, failedHostName and failedHost, and
 * passes all fifteen to the MigrationFeatureNotSupported constructor without storing any of them
 * here.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// The base call passes atSourceHost, failedHostName and failedHost in that order. The two
   /// trailing strings are interchangeable to the compiler, so reordering them would compile and
   /// mix the values up.
   /// </summary>
   public class UnsharedSwapVMotionNotSupported : MigrationFeatureNotSupported
   {
     

        /// <summary>
        /// Initializes a new instance of the UnsharedSwapVMotionNotSupported class.
        /// </summary>
        #region constructor
        public UnsharedSwapVMotionNotSupported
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
              System.Boolean atSourceHost,
              System.String failedHostName,
              System.String failedHost
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage , atSourceHost, failedHostName, failedHost)
        {
            
        }

        #endregion
    }
}

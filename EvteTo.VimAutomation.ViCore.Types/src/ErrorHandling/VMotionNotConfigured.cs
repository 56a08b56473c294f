/*
 * Declares a VMotionInterfaceIssue subtype that adds no fields. Its constructor passes the twelve
 * common fault values, together with atSourceHost, failedHost and failedHostEntity, to the
 * VMotionInterfaceIssue constructor, which keeps those three in its own fields.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// Instances expose AtSourceHost, FailedHost and FailedHostEntity through the inherited
   /// properties, and the empty constructor body adds nothing. The two trailing strings must stay
   /// in the base order, or the host and entity values would be swapped.
   /// </summary>
   public class VMotionNotConfigured : VMotionInterfaceIssue
   {
     

        /// <summary>
        /// Initializes a new instance of the VMotionNotConfigured class.
        /// </summary>
        #region constructor
        public VMotionNotConfigured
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
              System.String failedHost,
              System.String failedHostEntity
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage , atSourceHost, failedHost, failedHostEntity)
        {
            
        }

        #endregion
    }
}

/*
 * Defines a VMotionInterfaceIssue subtype with no state of its own. The constructor forwards the
 * twelve shared fault arguments and the three host values to VMotionInterfaceIssue, where
 * atSourceHost, failedHost and failedHostEntity are stored.
 */
using System;
using System.Collections.Generic;

using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
   /// <summary>
   /// This class is built the same way as VMotionNotConfigured and VMotionNotSupported, so only the
   /// runtime type distinguishes these cases. The inherited properties remain writable after
   /// construction.
   /// </summary>
   public class VMotionNotLicensed : VMotionInterfaceIssue
   {
     

        /// <summary>
        /// Initializes a new instance of the VMotionNotLicensed class.
        /// </summary>
        #region constructor
        public VMotionNotLicensed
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

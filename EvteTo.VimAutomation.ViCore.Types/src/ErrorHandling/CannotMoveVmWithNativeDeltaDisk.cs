/*
 * An error for a VM with a native delta disk that cannot be moved; it is a MigrationFault with
 * nothing added.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    /// <summary>
    /// Migration fault for a native delta disk. Unlike CannotMoveVmWithDeltaDisk, it carries no
    /// device name.
    /// </summary>
    public class CannotMoveVmWithNativeDeltaDisk : MigrationFault {

        /// <summary>
        /// All twelve arguments go unchanged to MigrationFault in the same order, so the fault
        /// cause and fault messages are kept exactly as given.
        /// </summary>
        public CannotMoveVmWithNativeDeltaDisk(string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

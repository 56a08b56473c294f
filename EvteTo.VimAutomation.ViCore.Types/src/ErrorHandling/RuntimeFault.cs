/*
 * Marks runtime failures by type alone and adds no fields. It extends the MethodFault type
 * directly, the same type used for faultCause and CannotAccessVmDisk.Fault, so an instance can be
 * stored in either.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    /// <summary>
    /// Derives directly from MethodFault rather than VimFault, so catching VimFault does not catch
    /// these faults.
    /// </summary>
    public class RuntimeFault : VimException.MethodFault {
        /// <summary>
        /// The twelve arguments go straight to MethodFault, with no intermediate class in between,
        /// unlike the VimFault subclasses.
        /// </summary>
        public RuntimeFault (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

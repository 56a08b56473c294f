/*
 * Represents a fault for an object in the wrong state, identified only by its type. It declares no
 * fields and passes every construction argument to VimFault.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    /// <summary>
    /// Generic invalid state fault. CannotPowerOffVmInCluster derives from it, so catching this
    /// type also catches that subclass.
    /// </summary>
    public class InvalidState : VimFault {
        /// <summary>
        /// No argument is checked here, so nulls such as a missing innerException or faultMessage
        /// reach the base as given. Subclasses must supply all twelve.
        /// </summary>
        public InvalidState (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
        }
    }
}

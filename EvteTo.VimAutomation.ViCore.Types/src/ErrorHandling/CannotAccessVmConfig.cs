/*
 * Exception type that carries the twelve common fault arguments up to CannotAccessVmComponent and
 * adds one extra MethodFault, kept in _reason. The constructor passes everything except reason to
 * the base and then stores reason. Afterwards the Reason property reads and replaces that same
 * field, with no check for null.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotAccessVmConfig : CannotAccessVmComponent {
        /// <summary>
        /// Backing field for Reason; set by the constructor and freely overwritten later through
        /// the setter.
        /// </summary>
        private VimException.MethodFault _reason;

        public CannotAccessVmConfig (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            VimException.MethodFault reason)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
            _reason = reason;
        }

        public VimException.MethodFault Reason {
            get {
                return _reason;
            }
            set {
                _reason = value;
            }
        }
    }
}

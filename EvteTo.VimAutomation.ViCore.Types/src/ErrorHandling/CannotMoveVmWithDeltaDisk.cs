/*
 * Exception type under MigrationFault that keeps one extra string, device. The constructor gives
 * the twelve common fault arguments to the base and then stores device in _device. The Device
 * property reads and overwrites that field with no check.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotMoveVmWithDeltaDisk : MigrationFault {
        /// <summary>
        /// Held only here and not forwarded to MigrationFault, so members of the base class cannot
        /// reach this private field.
        /// </summary>
        private string _device;

        public CannotMoveVmWithDeltaDisk (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            string device)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
            _device = device;
        }

        public string Device {
            get {
                return _device;
            }
            set {
                _device = value;
            }
        }
    }
}

/*
 * Exception type built on CannotAccessVmDevice. Its constructor hands the twelve common fault
 * arguments plus device, backing and connected to the base, and keeps only the final MethodFault
 * argument itself, in _fault. The Fault property exposes that field for reading and replacement
 * without validation, so a null fault stays null.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotAccessVmDisk : CannotAccessVmDevice {
        /// <summary>
        /// Holds the nested MethodFault; it is not passed to the base, so within this class only
        /// the Fault property reaches it.
        /// </summary>
        private VimException.MethodFault _fault;

        public CannotAccessVmDisk (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            string device, string backing, bool connected, VimException.MethodFault fault)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage, device, backing, connected) {
            _fault = fault;
        }

        public VimException.MethodFault Fault {
            get {
                return _fault;
            }
            set {
                _fault = value;
            }
        }
    }
}

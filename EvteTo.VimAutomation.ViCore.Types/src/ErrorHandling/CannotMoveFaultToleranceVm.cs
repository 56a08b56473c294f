/*
 * Exception type on VimFault that records two strings next to the common fault data: moveType and
 * vmName. After the base constructor consumes the twelve shared arguments, the two strings are
 * stored in _moveType and _vmName. The MoveType and VmName properties give unchecked read and
 * write access to them.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotMoveFaultToleranceVm : VimFault {
        /// <summary>
        /// Plain string with no set of allowed values enforced here; any text, including null or
        /// empty, is accepted by both the constructor and the setter.
        /// </summary>
        private string _moveType;
        private string _vmName;

        public CannotMoveFaultToleranceVm (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            string moveType, string vmName)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
            _moveType = moveType;
            _vmName = vmName;
        }

        public string MoveType {
            get {
                return _moveType;
            }
            set {
                _moveType = value;
            }
        }

        public string VmName {
            get {
                return _vmName;
            }
            set {
                _vmName = value;
            }
        }
    }
}

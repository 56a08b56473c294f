/*
 * Exception type on top of VmFaultToleranceIssue that records two strings beside the common fault
 * data: vm in _vm and vmName in _vmName. The constructor first lets the base take the twelve
 * shared arguments, then stores the two strings. The Vm and VmName properties read and overwrite
 * those fields directly, with no validation.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotChangeDrsBehaviorForFtSecondary : VmFaultToleranceIssue {
        /// <summary>
        /// Kept separate from _vmName; the code never derives one from the other, so each can
        /// differ or be null independently.
        /// </summary>
        private string _vm;
        private string _vmName;

        public CannotChangeDrsBehaviorForFtSecondary (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            string vm, string vmName)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
            _vm = vm;
            _vmName = vmName;
        }

        public string Vm {
            get {
                return _vm;
            }
            set {
                _vm = value;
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

/*
 * Exception type derived from VmFaultToleranceIssue whose constructor sends the twelve common
 * fault arguments to the base and then saves vm and vmName in private fields. Vm and VmName are
 * plain accessors over those fields, so values set after construction replace the originals and
 * null passes through unchecked.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotChangeHaSettingsForFtSecondary : VmFaultToleranceIssue {
        /// <summary>
        /// _vm and _vmName are independent strings; nothing here checks them against each other or
        /// keeps them in step when one is changed through its setter.
        /// </summary>
        private string _vm;
        private string _vmName;

        public CannotChangeHaSettingsForFtSecondary (string errorId, VimException.ErrorCategory errorCategory, string message,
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

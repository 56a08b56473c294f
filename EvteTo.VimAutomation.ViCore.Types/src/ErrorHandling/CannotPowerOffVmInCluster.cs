/*
 * Exception type over InvalidState that stores three strings beside the common fault data:
 * operation, vm and vmName. The base constructor takes the twelve shared arguments, and the body
 * then assigns the three strings to their fields in parameter order. Operation, Vm and VmName are
 * simple accessors with no validation, so each can be null or be replaced independently after
 * construction.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotPowerOffVmInCluster : InvalidState {
        /// <summary>
        /// Kept as free text; nothing here limits it to particular operation names.
        /// </summary>
        private string _operation;
        /// <summary>
        /// Stored separately from _vmName, and no code here keeps the two consistent when one is
        /// reassigned.
        /// </summary>
        private string _vm;
        private string _vmName;

        public CannotPowerOffVmInCluster (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            string operation, string vm, string vmName)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
            _operation = operation;
            _vm = vm;
            _vmName = vmName;
        }

        public string Operation {
            get {
                return _operation;
            }
            set {
                _operation = value;
            }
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

/*
 * Extends ReplicationFault with four strings: reason, state, instance ID and VM. Each is taken
 * from the constructor and kept in its own field behind a read-write property. None of them is
 * parsed or checked, so an empty or null value passes through unchanged.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class ReplicationVmFault : ReplicationFault {
        private string _reason;
        private string _state;
        private string _instanceId;
        private string _vm;
        /// <summary>
        /// Forwards the first twelve arguments to ReplicationFault, then assigns the four extra
        /// strings in the order reason, state, instanceId, vm. Because all four are positional
        /// strings, swapping two of them at a call site still compiles.
        /// </summary>
        public ReplicationVmFault(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            string reason,
            string state,
            string instanceId,
            string vm) : 
                base(
                    errorId,
                    errorCategory,
                    message,
                    severity,
                    targetObject,
                    innerException,
                    recommendedAction,
                    connectionId,
                    dynamicType,
                    dynamicPropertyInternal,
                    faultCause,
                    faultMessage) {
            _reason = reason;
            _state = state;
            _instanceId = instanceId;
            _vm = vm;
        }
        public string Reason {
            get {
                return _reason;
            }
            set {
                this._reason = value;
            }
        }
        /// <summary>
        /// Holds the state as free text; no set of allowed values is enforced here.
        /// </summary>
        public string State {
            get {
                return _state;
            }
            set {
                this._state = value;
            }
        }
        public string InstanceId {
            get {
                return _instanceId;
            }
            set {
                this._instanceId = value;
            }
        }
        /// <summary>
        /// Setting this replaces only the stored VM string; the other three properties are
        /// independent of it.
        /// </summary>
        public string Vm {
            get {
                return _vm;
            }
            set {
                this._vm = value;
            }
        }
    } 
} 

/*
 * Extends SnapshotFault with a second MethodFault held in its own field, separate from the
 * faultCause argument that goes to the base constructor. The constructor stores it, and a property
 * exposes it for reading and replacement.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SnapshotIncompatibleDeviceInVm : SnapshotFault {
        private VimException.MethodFault _fault;
        /// <summary>
        /// faultCause and fault are separate parameters of the same type. faultCause is forwarded
        /// to SnapshotFault with the other shared arguments, while fault is kept here, so swapping
        /// the two at a call site still compiles.
        /// </summary>
        public SnapshotIncompatibleDeviceInVm(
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
            VimException.MethodFault fault) : 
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
            _fault = fault;
        }
        /// <summary>
        /// Returns the stored reference itself, which may be null.
        /// </summary>
        public VimException.MethodFault Fault {
            get {
                return _fault;
            }
            set {
                this._fault = value;
            }
        }
    } 
} 

/*
 * Holds one instance UUID string on top of VmFaultToleranceIssue, given to the constructor and
 * changeable later through a property. It has the same shape as the three other secondary-VM
 * faults here, so handlers distinguish it only by its exact type.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SecondaryVmNotRegistered : VmFaultToleranceIssue {
        private string _instanceUuid;
        /// <summary>
        /// Forwards the twelve shared arguments to the base constructor first, then stores
        /// instanceUuid without parsing it.
        /// </summary>
        public SecondaryVmNotRegistered(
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
            string instanceUuid) : 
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
            _instanceUuid = instanceUuid;
        }
        /// <summary>
        /// Reads or replaces the stored string; nothing checks that it is a well-formed UUID.
        /// </summary>
        public string InstanceUuid {
            get {
                return _instanceUuid;
            }
            set {
                this._instanceUuid = value;
            }
        }
    } 
} 

/*
 * Extends VmFaultToleranceIssue with one instance UUID string, set in the constructor and exposed
 * through a read-write property. It has the same shape as SecondaryVmAlreadyEnabled,
 * SecondaryVmAlreadyRegistered and SecondaryVmNotRegistered, so only the type tells them apart.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SecondaryVmAlreadyDisabled : VmFaultToleranceIssue {
        private string _instanceUuid;
        /// <summary>
        /// Hands the twelve shared arguments to VmFaultToleranceIssue, then stores instanceUuid as
        /// given; it is not parsed as a Guid.
        /// </summary>
        public SecondaryVmAlreadyDisabled(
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
        /// Plain field access; a null or non-UUID string is accepted.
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

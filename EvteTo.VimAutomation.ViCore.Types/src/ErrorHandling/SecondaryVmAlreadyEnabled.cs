/*
 * Adds a single instance UUID string to VmFaultToleranceIssue and exposes it through a read-write
 * property. Its members are identical to those of the other secondary-VM faults here, so only a
 * check on the exact type separates this case from them.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SecondaryVmAlreadyEnabled : VmFaultToleranceIssue {
        private string _instanceUuid;
        /// <summary>
        /// The base constructor gets the twelve shared arguments; instanceUuid is assigned
        /// afterwards, unvalidated.
        /// </summary>
        public SecondaryVmAlreadyEnabled(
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
        /// Returns or replaces the stored text; no format check is made on either path.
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

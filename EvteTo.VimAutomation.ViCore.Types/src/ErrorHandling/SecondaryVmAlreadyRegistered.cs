/*
 * Extends VmFaultToleranceIssue with an instance UUID string, stored by the constructor and
 * editable through a property. It differs from its three secondary-VM siblings here only by its
 * type, so a handler that catches VmFaultToleranceIssue must test the exact type to tell which
 * case occurred.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SecondaryVmAlreadyRegistered : VmFaultToleranceIssue {
        private string _instanceUuid;
        /// <summary>
        /// The twelve shared arguments pass to VmFaultToleranceIssue in order; instanceUuid is then
        /// kept exactly as passed.
        /// </summary>
        public SecondaryVmAlreadyRegistered(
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
        /// Plain get and set over the field; empty or null values are kept as they are.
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

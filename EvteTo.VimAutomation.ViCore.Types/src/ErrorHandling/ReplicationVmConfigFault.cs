/*
 * Extends ReplicationConfigFault with a reason string and a VM reference string, which the
 * constructor stores and public setters can change. Its shape matches ReplicationDiskConfigFault
 * except that it has no key.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class ReplicationVmConfigFault : ReplicationConfigFault {
        private string _reason;
        private string _vmRef;
        /// <summary>
        /// After the twelve shared arguments go to the base constructor, reason and vmRef are
        /// copied into fields; null is accepted for either.
        /// </summary>
        public ReplicationVmConfigFault(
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
            string vmRef) : 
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
            _vmRef = vmRef;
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
        /// Returns the reference text as stored; nothing here resolves it to an object.
        /// </summary>
        public string VmRef {
            get {
                return _vmRef;
            }
            set {
                this._vmRef = value;
            }
        }
    } 
} 

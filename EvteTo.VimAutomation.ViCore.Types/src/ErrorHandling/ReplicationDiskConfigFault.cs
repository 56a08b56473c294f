/*
 * Extends ReplicationConfigFault with three extra values: a reason, a VM reference string and an
 * optional integer key. The constructor stores them after the base constructor has run, and public
 * properties keep them writable afterwards. No checks or conversions are applied to any of them.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class ReplicationDiskConfigFault : ReplicationConfigFault {
        /// <summary>
        /// Reason text is kept exactly as given; null is allowed.
        /// </summary>
        private string _reason;
        private string _vmRef;
        /// <summary>
        /// Nullable, so a key that was not supplied can be told apart from a key of zero.
        /// </summary>
        private System.Nullable<int> _key;
        /// <summary>
        /// The first twelve arguments go to the base constructor in order. The last three are
        /// assigned to fields only after it returns, so they are still unset while the base
        /// constructor runs.
        /// </summary>
        public ReplicationDiskConfigFault(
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
            string vmRef,
            System.Nullable<int> key) : 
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
            _key = key;
        }
        public string Reason {
            get {
                return _reason;
            }
            set {
                this._reason = value;
            }
        }
        public string VmRef {
            get {
                return _vmRef;
            }
            set {
                this._vmRef = value;
            }
        }
        /// <summary>
        /// Setting null clears the key, and reading returns null when none was supplied. Callers
        /// should check HasValue before using Value, because Value throws when the key is null.
        /// </summary>
        public System.Nullable<int> Key {
            get {
                return _key;
            }
            set {
                this._key = value;
            }
        }
    } 
} 

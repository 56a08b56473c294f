/*
 * Extends HostConnectFault with a self-signed flag and a thumbprint string, both given to the
 * constructor and changeable through properties. The class keeps them as raw values and does not
 * compute or compare thumbprints itself.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SSLVerifyFault : HostConnectFault {
        private bool _selfSigned;
        private string _thumbprint;
        /// <summary>
        /// After the base constructor takes the twelve shared arguments, selfSigned and thumbprint
        /// are stored. selfSigned is a plain bool, so unlike the strings it can never be null.
        /// </summary>
        public SSLVerifyFault(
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
            bool selfSigned,
            string thumbprint) : 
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
            _selfSigned = selfSigned;
            _thumbprint = thumbprint;
        }
        public bool SelfSigned {
            get {
                return _selfSigned;
            }
            set {
                this._selfSigned = value;
            }
        }
        /// <summary>
        /// Returns the thumbprint text exactly as stored, with no normalization of case or
        /// separators.
        /// </summary>
        public string Thumbprint {
            get {
                return _thumbprint;
            }
            set {
                this._thumbprint = value;
            }
        }
    } 
} 

/*
 * Extends VimFault with a single string token, set by the constructor and read or replaced through
 * one property.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SSPIChallenge : VimFault {
        /// <summary>
        /// Held as text only; this class never decodes it, so a malformed or null value is kept
        /// without error.
        /// </summary>
        private string _base64Token;
        /// <summary>
        /// Forwards the twelve shared arguments to VimFault, then stores base64Token.
        /// </summary>
        public SSPIChallenge(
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
            string base64Token) : 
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
            _base64Token = base64Token;
        }
        /// <summary>
        /// Get and set touch only the field; assigning a new token replaces the old one without
        /// checking its format.
        /// </summary>
        public string Base64Token {
            get {
                return _base64Token;
            }
            set {
                this._base64Token = value;
            }
        }
    } 
} 

/*
 * Extends RuntimeFault with three strings, a reason, a host and a profile, for an invalid profile
 * reference host fault. The constructor forwards the twelve common fault arguments to the base and
 * stores the three strings locally, each behind its own read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidProfileReferenceHost : RuntimeFault {
        
        /// <summary>
        /// The reason is a free string here, not an enumeration, so this class puts no limit on its
        /// values.
        /// </summary>
        private string _reason;
        
        private string _host;
        
        private string _profile;
        
        /// <summary>
        /// The last three arguments are all strings in the order reason, host, profile; swapping
        /// any two compiles but stores the values in the wrong fields.
        /// </summary>
        public InvalidProfileReferenceHost(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string reason, string host, string profile) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _reason = reason;
            _host = host;
            _profile = profile;
        }
        
        public string Reason {
            get {
                return _reason;
            }
            set {
                _reason = value;
            }
        }
        
        public string Host {
            get {
                return _host;
            }
            set {
                _host = value;
            }
        }
        
        public string Profile {
            get {
                return _profile;
            }
            set {
                _profile = value;
            }
        }
    }
}

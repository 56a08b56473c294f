/*
 * Extends NasConfigFault with a user name for a NAS credentials fault. The constructor forwards
 * the twelve common fault arguments plus name to NasConfigFault, which stores name in its own
 * field, and keeps only userName here.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidNasCredentials : NasConfigFault {
        
        private string _userName;
        
        /// <summary>
        /// Two adjacent strings follow the common arguments: name goes to the base Name property
        /// and userName stays here, so swapping them compiles but mixes the two up.
        /// </summary>
        public InvalidNasCredentials(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string name, string userName) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, name) {
            _userName = userName;
        }
        
        public string UserName {
            get {
                return _userName;
            }
            set {
                _userName = value;
            }
        }
    }
}

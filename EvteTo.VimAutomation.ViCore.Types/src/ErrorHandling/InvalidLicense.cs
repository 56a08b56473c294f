/*
 * Extends VimFault with the content of a rejected license. The constructor forwards the twelve
 * common fault arguments to the base constructor unchanged and keeps licenseContent itself,
 * exposed through the read-write LicenseContent property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidLicense : VimFault {
        
        /// <summary>
        /// Holds the license content as one string exactly as passed; this class neither parses nor
        /// checks it, and the setter can replace it with any value, null included.
        /// </summary>
        private string _licenseContent;
        
        public InvalidLicense(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string licenseContent) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _licenseContent = licenseContent;
        }
        
        public string LicenseContent {
            get {
                return _licenseContent;
            }
            set {
                _licenseContent = value;
            }
        }
    }
}

/*
 * Extends NotEnoughLicenses with the name of a feature. The constructor passes the twelve common
 * fault arguments to the base constructor unchanged and stores feature locally, where the Feature
 * property can read or replace it.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidEditionLicense : NotEnoughLicenses {
        
        private string _feature;
        
        public InvalidEditionLicense(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string feature) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _feature = feature;
        }
        
        public string Feature {
            get {
                return _feature;
            }
            // The setter accepts any string, null or empty included, without checks, so the value
            // can later differ from what the constructor received.
            set {
                _feature = value;
            }
        }
    }
}

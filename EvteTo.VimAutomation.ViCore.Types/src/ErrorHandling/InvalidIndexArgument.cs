/*
 * Extends InvalidArgument with a key for an invalid index argument. The constructor passes the
 * twelve common fault arguments and invalidProperty to the base constructor and keeps only key
 * itself.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    

    public class InvalidIndexArgument : InvalidArgument {
        
        private string _key;
        
        /// <summary>
        /// invalidProperty and key are adjacent strings, so passing them in the wrong order still
        /// compiles but puts each value in the other's place, with invalidProperty going to the
        /// base and key staying here.
        /// </summary>
        public InvalidIndexArgument(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string invalidProperty, string key) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, invalidProperty) {
            _key = key;
        }
        
        public string Key {
            get {
                return _key;
            }
            set {
                _key = value;
            }
        }
    }
}

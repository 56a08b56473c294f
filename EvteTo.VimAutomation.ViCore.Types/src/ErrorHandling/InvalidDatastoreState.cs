/*
 * Describes a datastore fault by extending InvalidState with one extra value, a datastore name.
 * The constructor hands its first twelve arguments unchanged to the base constructor and keeps
 * only the last one itself, so the fault's data is split between the base class and this one.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


    public class InvalidDatastoreState : InvalidState {
        
        /// <summary>
        /// Set by the constructor and changeable later through DatastoreName; the setter makes no
        /// checks, so it can hold null.
        /// </summary>
        private string _datastoreName;
        
        public InvalidDatastoreState(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string datastoreName) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _datastoreName = datastoreName;
        }
        
        public string DatastoreName {
            get {
                return _datastoreName;
            }
            set {
                _datastoreName = value;
            }
        }
    }
}

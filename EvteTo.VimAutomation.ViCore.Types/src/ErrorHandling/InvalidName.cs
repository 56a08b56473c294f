/*
 * Extends VimFault with a name and an entity for an invalid name fault. The constructor forwards
 * the twelve common fault arguments to the base and stores name and entity itself, each exposed
 * through a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


    public class InvalidName : VimFault {
        
        private string _name;

        /// <summary>
        /// The entity is held as a string, not as an inventory object.
        /// </summary>
        private string _entity;
        
        /// <summary>
        /// name and entity are adjacent strings with name first; swapping them at a call site
        /// compiles but stores each in the other field.
        /// </summary>
        public InvalidName(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string name, string entity) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _name = name;
            _entity = entity;
        }
        
        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }
        
        public string Entity {
            get {
                return _entity;
            }
            set {
                _entity = value;
            }
        }
    }
}

/*
 * Defines two faults: VAppPropertyFault, which extends VmConfigFault with five strings (id,
 * category, label, type and value), and InvalidNetworkInType, which adds nothing to it.
 * InvalidNetworkInType's constructor forwards all seventeen arguments to VAppPropertyFault, which
 * passes the first twelve on to VmConfigFault and keeps the last five in its own fields, each
 * exposed through a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;


    /// <summary>
    /// Holds five string fields, all set together by the constructor and afterwards changeable one
    /// by one through their properties, with no check that they stay consistent with each other.
    /// </summary>
    public class VAppPropertyFault : VmConfigFault {
        
        private string _id;
        
        private string _category;
        
        private string _label;
        
        private string _type;
        
        private string _value;
        
        /// <summary>
        /// The five trailing arguments are all strings, so their order (id, category, label, type,
        /// value) is the only thing keeping them apart; a call that swaps any two still compiles.
        /// </summary>
        public VAppPropertyFault(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string id, string category, string label, string type, string value) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {
            _id = id;
            _category = category;
            _label = label;
            _type = type;
            // Here value is the constructor's last parameter, not a setter keyword; it is stored
            // in _value, which the Value property returns.
            _value = value;
        }
        
        public string Id {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }
        
        public string Category {
            get {
                return _category;
            }
            set {
                _category = value;
            }
        }
        
        public string Label {
            get {
                return _label;
            }
            set {
                _label = value;
            }
        }
        
        public string Type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }
        
        public string Value {
            get {
                return _value;
            }
            set {
                _value = value;
            }
        }
    }
    
    
    public class InvalidNetworkInType : VAppPropertyFault {
        
        public InvalidNetworkInType(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string id, string category, string label, string type, string value) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, id, category, label, type, value) {
        }
    }
}

/*
 * Extends VimFault with three descriptive strings: a container type, a container name and a type.
 * They are set through the constructor and can be edited later through public properties. The
 * class only stores them and does no lookup or validation, so callers that read them must be ready
 * for null or empty values.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class ResourceNotAvailable : VimFault {
        private string _containerType;
        private string _containerName;
        private string _type;
        /// <summary>
        /// The twelve common arguments are forwarded to VimFault first; the three extra strings are
        /// assigned afterwards in parameter order.
        /// </summary>
        public ResourceNotAvailable(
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
            string containerType,
            string containerName,
            string type) : 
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
            _containerType = containerType;
            _containerName = containerName;
            _type = type;
        }
        public string ContainerType {
            get {
                return _containerType;
            }
            set {
                this._containerType = value;
            }
        }
        public string ContainerName {
            get {
                return _containerName;
            }
            set {
                this._containerName = value;
            }
        }
        /// <summary>
        /// This Type is a string property of the fault, unrelated to System.Type; GetType() still
        /// reports ResourceNotAvailable.
        /// </summary>
        public string Type {
            get {
                return _type;
            }
            set {
                this._type = value;
            }
        }
    } 
} 

/*
 * Extends ReplicationFault with two strings, options and entity, which are the last two
 * constructor arguments and are exposed as read-write properties. The values are stored exactly as
 * passed: the options text is not parsed, and nothing checks what entity refers to.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class ReplicationInvalidOptions : ReplicationFault {
        private string _options;
        private string _entity;
        /// <summary>
        /// The base constructor receives the twelve shared arguments first. Options and entity are
        /// assigned afterwards, so both fields are still null while the base constructor runs.
        /// </summary>
        public ReplicationInvalidOptions(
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
            string options,
            string entity) : 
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
            _options = options;
            _entity = entity;
        }
        /// <summary>
        /// Plain read-write access; setting it replaces the stored text without validation.
        /// </summary>
        public string Options {
            get {
                return _options;
            }
            set {
                this._options = value;
            }
        }
        public string Entity {
            get {
                return _entity;
            }
            set {
                this._entity = value;
            }
        }
    } 
} 

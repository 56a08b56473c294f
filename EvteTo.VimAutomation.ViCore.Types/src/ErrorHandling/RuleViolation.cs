/*
 * Extends VmConfigFault with a host string and an untyped rule value, both supplied to the
 * constructor and readable or replaceable through properties. Because the rule is held as object,
 * callers must cast it to the type they expect, and a wrong cast fails at run time.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class RuleViolation : VmConfigFault {
        private string _host;
        private object _ruleInternal;
        /// <summary>
        /// The twelve shared arguments go to VmConfigFault; host and ruleInternal are stored
        /// afterwards without checks.
        /// </summary>
        public RuleViolation(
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
            string host,
            object ruleInternal) : 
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
            _host = host;
            _ruleInternal = ruleInternal;
        }
        public string Host {
            get {
                return _host;
            }
            set {
                this._host = value;
            }
        }
        /// <summary>
        /// Returns the same reference that was stored; no copy is made.
        /// </summary>
        public object RuleInternal {
            get {
                return _ruleInternal;
            }
            set {
                this._ruleInternal = value;
            }
        }
    } 
} 

/*
 * Adds a list of scope strings and one entity string to the fault details that DvsFault forwards
 * to VimFault. Both are set from the constructor's last two arguments. Either can later be
 * replaced through Scope or Entity.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DvsScopeViolated : DvsFault
    {
        /// <summary>
        /// Holds the caller's list reference, not a copy. Adding or removing entries in that list
        /// after construction also changes what Scope returns. Null and empty lists are kept as
        /// given.
        /// </summary>
        private System.Collections.Generic.List<string> _scope;
        /// <summary>
        /// Kept separate from _scope, with no check that it relates to any of the listed entries.
        /// </summary>
        private string _entity;
        
        public DvsScopeViolated(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, System.Collections.Generic.List<string> scope, string entity) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._scope = scope;
            this._entity = entity;
        }
        
        public System.Collections.Generic.List<string> Scope
        {
            get
            {
                return this._scope;
            }
            set
            {
                this._scope = value;
            }
        }
        
        public string Entity
        {
            get
            {
                return this._entity;
            }
            set
            {
                this._entity = value;
            }
        }
    }
}

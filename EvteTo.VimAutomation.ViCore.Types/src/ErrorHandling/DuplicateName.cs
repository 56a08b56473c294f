/*
 * Adds two strings to the shared details passed to VimFault: a name and a second value held under
 * ObjectInternal. Both come from the last two constructor arguments and are stored without checks.
 * Either can be replaced later through its setter.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DuplicateName : VimFault
    {
        private string _name;
        /// <summary>
        /// Typed as a string, so whatever the caller passes for objectInternal is kept verbatim.
        /// Nothing here converts it or resolves it to an object.
        /// </summary>
        private string _objectInternal;
        
        /// <summary>
        /// name and objectInternal are both strings matched by position. Swapping them compiles but
        /// stores each value under the other property.
        /// </summary>
        public DuplicateName(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string name, string objectInternal) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._name = name;
            this._objectInternal = objectInternal;
        }
        
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        
        public string ObjectInternal
        {
            get
            {
                return this._objectInternal;
            }
            set
            {
                this._objectInternal = value;
            }
        }
    }
}

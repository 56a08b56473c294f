/*
 * Carries a fault record that, on top of the shared fault details handled by RuntimeFault, holds
 * two free-form strings for a service name and a change. The constructor hands the first twelve
 * arguments to the base class in their given order and keeps the last two itself. Both values can
 * later be replaced through their properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DisallowedChangeByService : RuntimeFault
    {
        /// <summary>
        /// Set once by the constructor and afterwards only through ServiceName. No check is made,
        /// so null or empty is kept as given, and the same holds for _disallowedChange.
        /// </summary>
        private string _serviceName;
        private string _disallowedChange;
        
        public DisallowedChangeByService(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string serviceName, string disallowedChange) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._serviceName = serviceName;
            this._disallowedChange = disallowedChange;
        }
        
        public string ServiceName
        {
            get
            {
                return this._serviceName;
            }
            set
            {
                this._serviceName = value;
            }
        }
        
        public string DisallowedChange
        {
            get
            {
                return this._disallowedChange;
            }
            set
            {
                this._disallowedChange = value;
            }
        }
    }
}

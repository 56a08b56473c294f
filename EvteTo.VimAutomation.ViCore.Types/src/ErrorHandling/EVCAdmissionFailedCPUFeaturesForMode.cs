/*
 * Extends EVCAdmissionFailed with one mode key string. The first fourteen constructor arguments
 * travel up the chain, so productName and productVersion are stored by NotSupportedHost.
 * currentEVCModeKey is kept here and exposed through CurrentEVCModeKey.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class EVCAdmissionFailedCPUFeaturesForMode : EVCAdmissionFailed
    {
        /// <summary>
        /// Assigned only after the whole base chain has finished. No format is checked, so any
        /// string, including null, is kept. EVCAdmissionFailedCPUModelForMode has a field of the
        /// same name, but the two types share no code for it.
        /// </summary>
        private string _currentEVCModeKey;
        
        public EVCAdmissionFailedCPUFeaturesForMode(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion, string currentEVCModeKey) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, productName, productVersion)
        {
            this._currentEVCModeKey = currentEVCModeKey;
        }
        
        public string CurrentEVCModeKey
        {
            get
            {
                return this._currentEVCModeKey;
            }
            set
            {
                this._currentEVCModeKey = value;
            }
        }
    }
}

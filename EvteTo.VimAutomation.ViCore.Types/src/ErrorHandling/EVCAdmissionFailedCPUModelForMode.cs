/*
 * Extends EVCAdmissionFailed with one mode key string held in this class. Its first fourteen
 * constructor arguments go up the chain to NotSupportedHost, which stores productName and
 * productVersion. currentEVCModeKey is the only value this class keeps.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class EVCAdmissionFailedCPUModelForMode : EVCAdmissionFailed
    {
        /// <summary>
        /// Set after the base constructors return and afterwards only through CurrentEVCModeKey. No
        /// format check is made, so null or empty is stored. EVCAdmissionFailedCPUFeaturesForMode
        /// keeps its own field of the same name, so an edit to one class does not carry over to the
        /// other.
        /// </summary>
        private string _currentEVCModeKey;
        
        public EVCAdmissionFailedCPUModelForMode(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion, string currentEVCModeKey) : 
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

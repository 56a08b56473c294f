/*
 * Adds two key strings to the fault details that DvsFault passes on to VimFault, one under
 * SessionExtensionKey and one under DvsExtensionKey. The constructor stores them as given, and
 * each property returns or replaces only its own field. The two keys are held side by side and
 * never compared in this class.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DvsNotAuthorized : DvsFault
    {
        private string _sessionExtensionKey;
        private string _dvsExtensionKey;
        
        /// <summary>
        /// Both keys are strings taken by position. Passing them in swapped order compiles but
        /// reverses SessionExtensionKey and DvsExtensionKey. Null or empty keys are stored
        /// unchanged.
        /// </summary>
        public DvsNotAuthorized(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string sessionExtensionKey, string dvsExtensionKey) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._sessionExtensionKey = sessionExtensionKey;
            this._dvsExtensionKey = dvsExtensionKey;
        }
        
        public string SessionExtensionKey
        {
            get
            {
                return this._sessionExtensionKey;
            }
            set
            {
                this._sessionExtensionKey = value;
            }
        }
        
        public string DvsExtensionKey
        {
            get
            {
                return this._dvsExtensionKey;
            }
            set
            {
                this._dvsExtensionKey = value;
            }
        }
    }
}

/*
 * Declares a RuntimeFault-derived exception that adds a Reason string. The constructor passes the
 * twelve shared fault arguments to the base constructor and then stores reason in a private field,
 * which the Reason property reads and replaces directly.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class SystemError : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.RuntimeFault
    {
        #region Fields
        /// <summary>
        /// Null or empty whenever the caller passes such a value; no default text is supplied.
        /// </summary>
        private string _reason;
        #endregion

        #region Constructors
        // Create a new SystemError exception with the specified
        // properties
        public SystemError(string errorId,
                           EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
                           string message,
                           EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
                           object targetObject,
                           System.Exception innerException,
                           string recommendedAction,
                           string connectionId,
                           string dynamicType,
                           System.Collections.Generic.List<object> dynamicPropertyInternal,
                           EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
                           System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
                           string reason)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Assigned after the base constructor call, so the base constructor never sees the
            // reason.
            this._reason = reason;
        }
        #endregion

        #region Properties and indexers
        /// <summary>
        /// The setter performs no checks, so Reason can be changed or cleared after the exception
        /// is thrown and caught.
        /// </summary>
        public string Reason
        {
            get {
                return this._reason;
            }
            set {
                this._reason = value;
            }
        }

        #endregion
    }
}

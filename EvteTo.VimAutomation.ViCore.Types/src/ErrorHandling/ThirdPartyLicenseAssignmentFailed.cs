/*
 * Declares a RuntimeFault-derived exception that carries three strings: Host, Module and Reason.
 * The constructor first sends the twelve shared fault arguments to the base constructor, then
 * copies host, module and reason into private fields in that order. Each property reads or
 * replaces one field with no checks.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Not related to SystemError beyond sharing RuntimeFault, even though both expose a Reason
    /// string, so a catch for one will not catch the other.
    /// </summary>
    public class ThirdPartyLicenseAssignmentFailed : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.RuntimeFault
    {
        #region Fields
        private string _host;
        private string _module;
        private string _reason;
        #endregion

        #region Constructors
        // Create a new ThirdPartyLicenseAssignmentFailed exception with the specified
        // properties
        public ThirdPartyLicenseAssignmentFailed(string errorId,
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
                                                 string host,
                                                 string module,
                                                 string reason)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // All three are strings, so callers must pass them in parameter order: host, module,
            // reason. A swap still compiles and silently stores each value under the wrong
            // property.
            this._host = host;
            this._module = module;
            this._reason = reason;
        }
        #endregion

        #region Properties and indexers
        public string Host
        {
            get {
                return this._host;
            }
            set {
                this._host = value;
            }
        }

        public string Module
        {
            get {
                return this._module;
            }
            set {
                this._module = value;
            }
        }

        /// <summary>
        /// The setters take any value, null included, so after construction the three properties
        /// can be changed independently and need not stay consistent with the message text.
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

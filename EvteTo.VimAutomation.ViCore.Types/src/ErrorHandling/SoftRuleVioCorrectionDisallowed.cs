/*
 * Declares an exception derived from VmConfigFault that adds one string, VmName. The constructor
 * forwards the twelve shared fault arguments to the base constructor, then stores vmName in a
 * private field that the VmName property reads and writes with no checks.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class SoftRuleVioCorrectionDisallowed : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VmConfigFault
    {
        #region Fields
        /// <summary>
        /// Stays null when the constructor is given null; nothing here rejects null or empty names.
        /// </summary>
        private string _vmName;
        #endregion

        #region Constructors
        // Create a new SoftRuleVioCorrectionDisallowed exception with the specified
        // properties
        public SoftRuleVioCorrectionDisallowed(string errorId,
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
                                               string vmName)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Runs after the base constructor finishes, so _vmName is still null while the base
            // constructor executes.
            this._vmName = vmName;
        }
        #endregion

        #region Properties and indexers
        /// <summary>
        /// The public setter lets callers replace the name after the exception is built, so a
        /// caught instance may not hold the value it was thrown with.
        /// </summary>
        public string VmName
        {
            get {
                return this._vmName;
            }
            set {
                this._vmName = value;
            }
        }

        #endregion
    }
}

/*
 * Declares a VmConfigFault-derived exception with one extra string, VmName. Construction passes
 * the twelve shared fault arguments straight to the base constructor and then saves vmName; VmName
 * returns or replaces that saved value with no checks.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Same shape as SoftRuleVioCorrectionDisallowed, but neither type derives from the other, so a
    /// catch for one does not catch the other.
    /// </summary>
    public class SoftRuleVioCorrectionImpact : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VmConfigFault
    {
        #region Fields
        private string _vmName;
        #endregion

        #region Constructors
        // Create a new SoftRuleVioCorrectionImpact exception with the specified
        // properties
        public SoftRuleVioCorrectionImpact(string errorId,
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
            // Assigned after the base constructor returns; any value, including null or an empty
            // string, is kept as given.
            this._vmName = vmName;
        }
        #endregion

        #region Properties and indexers
        /// <summary>
        /// Reads and writes _vmName directly, so setting it after construction overwrites the
        /// constructor's value.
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

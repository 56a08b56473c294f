/*
 * Declares a MigrationFault-derived exception that carries three extra values: a snapshot name, a
 * list of objects and a flag. The constructor first passes the twelve shared fault arguments to
 * the base constructor, then copies the three extra arguments into private fields. Each public
 * property reads or replaces one of those fields directly.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class SnapshotRevertIssue : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.MigrationFault
    {
        #region Fields
        private string _snapshotName;
        /// <summary>
        /// Holds the caller's list reference itself, not a copy, so later changes made through that
        /// list show up here, and the reverse.
        /// </summary>
        private System.Collections.Generic.List<object> _eventInternal;
        private bool _errors;
        #endregion

        #region Constructors
        // Create a new SnapshotRevertIssue exception with the specified
        // properties
        public SnapshotRevertIssue(string errorId,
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
                                   string snapshotName,
                                   System.Collections.Generic.List<object> eventInternal,
                                   bool errors)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // These assignments run after the base constructor has returned, so until then the
            // three fields hold their defaults: null, null and false.
            this._snapshotName = snapshotName;
            this._eventInternal = eventInternal;
            this._errors = errors;
        }
        #endregion

        #region Properties and indexers
        public string SnapshotName
        {
            get {
                return this._snapshotName;
            }
            set {
                this._snapshotName = value;
            }
        }

        /// <summary>
        /// The setter accepts null or any list without checks, replacing the reference the
        /// constructor stored.
        /// </summary>
        public System.Collections.Generic.List<object> EventInternal
        {
            get {
                return this._eventInternal;
            }
            set {
                this._eventInternal = value;
            }
        }

        /// <summary>
        /// Errors is stored as given and is not computed from EventInternal, so the two can
        /// disagree; for example, an empty list with Errors true is kept exactly as passed.
        /// </summary>
        public bool Errors
        {
            get {
                return this._errors;
            }
            set {
                this._errors = value;
            }
        }

        #endregion
    }
}

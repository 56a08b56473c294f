/*
 * Declares a MigrationFault-derived exception that carries a disk count and a flag. The
 * constructor passes the twelve shared fault arguments to the base constructor, then stores
 * diskCount and timeoutDanger in private fields that the DiskCount and TimeoutDanger properties
 * read and write directly.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class TooManyDisksOnLegacyHost : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.MigrationFault
    {
        #region Fields
        /// <summary>
        /// Any int is stored as given, so zero or negative counts are kept; no bound is checked
        /// against a limit.
        /// </summary>
        private int _diskCount;
        /// <summary>
        /// Defaults to false until the constructor body assigns it.
        /// </summary>
        private bool _timeoutDanger;
        #endregion

        #region Constructors
        // Create a new TooManyDisksOnLegacyHost exception with the specified
        // properties
        public TooManyDisksOnLegacyHost(string errorId,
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
                                        int diskCount,
                                        bool timeoutDanger)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Both assignments run after the base constructor returns, so the base constructor
            // only ever sees 0 and false in these fields.
            this._diskCount = diskCount;
            this._timeoutDanger = timeoutDanger;
        }
        #endregion

        #region Properties and indexers
        public int DiskCount
        {
            get {
                return this._diskCount;
            }
            set {
                this._diskCount = value;
            }
        }

        /// <summary>
        /// TimeoutDanger is stored independently and is not computed from DiskCount, so a count of
        /// 1 with TimeoutDanger true is kept exactly as passed.
        /// </summary>
        public bool TimeoutDanger
        {
            get {
                return this._timeoutDanger;
            }
            set {
                this._timeoutDanger = value;
            }
        }

        #endregion
    }
}

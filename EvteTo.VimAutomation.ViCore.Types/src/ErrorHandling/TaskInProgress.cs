/*
 * Declares a VimFault-derived exception carrying one string, Task. The constructor hands the
 * twelve shared fault arguments to the base constructor, then stores task in a private field; the
 * Task property returns or overwrites that field with no checks.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class TaskInProgress : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VimFault
    {
        #region Fields
        /// <summary>
        /// Kept as a plain string; nothing here parses it or relates it to any task object.
        /// </summary>
        private string _task;
        #endregion

        #region Constructors
        // Create a new TaskInProgress exception with the specified
        // properties
        public TaskInProgress(string errorId,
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
                              string task)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Runs after the base constructor returns, so _task is null throughout the base
            // constructor.
            this._task = task;
        }
        #endregion

        #region Properties and indexers
        /// <summary>
        /// Setting it replaces the value given to the constructor; null and empty strings are
        /// accepted like any other value.
        /// </summary>
        public string Task
        {
            get {
                return this._task;
            }
            set {
                this._task = value;
            }
        }

        #endregion
    }
}

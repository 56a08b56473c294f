/*
 * Declares a SnapshotFault-derived exception that adds no data; its constructor forwards the
 * twelve shared fault arguments to the base constructor in the same order and has an empty body.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Shares SnapshotFault with SnapshotNoChange, but neither derives from the other. A catch for
    /// SnapshotFault takes both, while a catch for one misses the other.
    /// </summary>
    public class TooManySnapshotLevels : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.SnapshotFault
    {
        #region Constructors
        // Create a new TooManySnapshotLevels exception with the specified
        // properties
        public TooManySnapshotLevels(string errorId,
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
                                     System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {}

        #endregion
    }
}

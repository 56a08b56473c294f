/*
 * Declares an exception type that keeps no state beyond its base, SnapshotCopyNotSupported. Its
 * one constructor takes the twelve shared fault arguments, errorId through faultMessage, and
 * passes each to the base constructor unchanged and in the same order, so all of its stored data
 * and behaviour come from the base.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Declaring this constructor removes the implicit parameterless one, so every instance needs
    /// all twelve arguments. A catch for SnapshotCopyNotSupported also catches this type, so a
    /// catch meant for this case alone has to come before that broader one.
    /// </summary>
    public class SnapshotMoveToNonHomeNotSupported : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.SnapshotCopyNotSupported
    {
        #region Constructors
        // Create a new SnapshotMoveToNonHomeNotSupported exception with the specified
        // properties
        public SnapshotMoveToNonHomeNotSupported(string errorId,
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

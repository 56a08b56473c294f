/*
 * Declares an exception derived from SnapshotFault that adds no fields or properties; the
 * constructor forwards the twelve shared fault arguments to the base constructor in their declared
 * order and has an empty body.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Because this twelve-argument constructor is the one declared, the compiler supplies no
    /// parameterless constructor. Any handler that catches SnapshotFault also receives this type
    /// unless a more specific catch for it appears earlier.
    /// </summary>
    public class SnapshotNoChange : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.SnapshotFault
    {
        #region Constructors
        // Create a new SnapshotNoChange exception with the specified
        // properties
        public SnapshotNoChange(string errorId,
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

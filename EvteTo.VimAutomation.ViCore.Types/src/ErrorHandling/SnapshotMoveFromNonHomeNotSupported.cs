/*
 * Declares a SnapshotCopyNotSupported subtype that adds no members. It is a sibling of
 * SnapshotMoveNotSupported, not a subtype of it, so a check for SnapshotMoveNotSupported does not
 * match this class.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SnapshotMoveFromNonHomeNotSupported : SnapshotCopyNotSupported {
        /// <summary>
        /// Forwards the twelve arguments in order to SnapshotCopyNotSupported.
        /// </summary>
        public SnapshotMoveFromNonHomeNotSupported(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage) : 
                base(
                    errorId,
                    errorCategory,
                    message,
                    severity,
                    targetObject,
                    innerException,
                    recommendedAction,
                    connectionId,
                    dynamicType,
                    dynamicPropertyInternal,
                    faultCause,
                    faultMessage) {}
    } 
} 

/*
 * Declares a SnapshotCopyNotSupported subtype with no added members. SnapshotMoveNotSupported and
 * SnapshotMoveFromNonHomeNotSupported share that base, so one check on SnapshotCopyNotSupported
 * matches all three.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SnapshotCloneNotSupported : SnapshotCopyNotSupported {
        /// <summary>
        /// Passes the twelve arguments unchanged to the SnapshotCopyNotSupported constructor.
        /// </summary>
        public SnapshotCloneNotSupported(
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

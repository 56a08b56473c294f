/*
 * Declares a SnapshotFault subtype that carries nothing beyond the base data and is told apart by
 * type. SnapshotFault checks match it, as they also match SnapshotLocked and
 * SnapshotIncompatibleDeviceInVm.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SnapshotDisabled : SnapshotFault {
        /// <summary>
        /// Forwards the twelve arguments to SnapshotFault in order.
        /// </summary>
        public SnapshotDisabled(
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

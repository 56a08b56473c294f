/*
 * Declares a fault between ReplicationFault and the two configuration faults here that derive from
 * it, ReplicationDiskConfigFault and ReplicationVmConfigFault. It adds no members, and one type
 * check on it matches both subtypes.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class ReplicationConfigFault : ReplicationFault {
        /// <summary>
        /// Passes the twelve arguments straight through to the ReplicationFault constructor in the
        /// same order.
        /// </summary>
        public ReplicationConfigFault(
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

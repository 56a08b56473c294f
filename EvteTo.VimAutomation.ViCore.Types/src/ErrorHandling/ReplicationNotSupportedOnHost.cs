/*
 * Declares a ReplicationFault subtype that holds nothing beyond the base data. Handlers can tell
 * it apart only by type, and code that matches ReplicationFault still receives it.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class ReplicationNotSupportedOnHost : ReplicationFault {
        /// <summary>
        /// Sends the twelve arguments on to the ReplicationFault constructor in their declared
        /// order.
        /// </summary>
        public ReplicationNotSupportedOnHost(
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

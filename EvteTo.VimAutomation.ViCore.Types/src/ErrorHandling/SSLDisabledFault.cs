/*
 * Declares a HostConnectFault subtype that adds no fields or logic. Handlers tell it apart by
 * type, and checks against HostConnectFault also match it.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SSLDisabledFault : HostConnectFault {
        /// <summary>
        /// Relays the twelve arguments to the HostConnectFault constructor in order.
        /// </summary>
        public SSLDisabledFault(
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

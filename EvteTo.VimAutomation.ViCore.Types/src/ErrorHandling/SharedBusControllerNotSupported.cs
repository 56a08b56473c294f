/*
 * Declares another DeviceNotSupported subtype with no members of its own, shaped like
 * RemoteDeviceNotSupported. The two differ only in type, so a handler must test the exact type to
 * tell them apart.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class SharedBusControllerNotSupported : DeviceNotSupported {
        /// <summary>
        /// Forwards all fourteen arguments, the twelve shared ones plus device and reason, in order
        /// to DeviceNotSupported; nothing is stored in this class.
        /// </summary>
        public SharedBusControllerNotSupported(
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
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage,
            string device,
            string reason) : 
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
                    faultMessage,
                    device,
                    reason) {}
    } 
} 

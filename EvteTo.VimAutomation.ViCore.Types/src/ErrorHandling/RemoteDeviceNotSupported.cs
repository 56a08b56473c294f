/*
 * Declares a DeviceNotSupported subtype with no added members. A handler can single out this case
 * by type, while code that matches DeviceNotSupported, or any of its bases, still catches it.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class RemoteDeviceNotSupported : DeviceNotSupported {
        /// <summary>
        /// Takes the twelve common fault arguments plus device and reason and forwards all
        /// fourteen, in order, to the DeviceNotSupported constructor. This class keeps no copy of
        /// device or reason, so how they are stored is decided by the base.
        /// </summary>
        public RemoteDeviceNotSupported(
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

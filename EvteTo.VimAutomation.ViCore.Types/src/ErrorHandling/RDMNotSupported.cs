/*
 * Declares a DeviceNotSupported subtype that adds no state and is itself the base of
 * PhysCompatRDMNotSupported. Its constructor forwards all fourteen arguments, device and reason
 * last, to DeviceNotSupported, the same base that RawDiskNotSupported uses.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class RDMNotSupported : DeviceNotSupported
    {
        /// <summary>
        /// Subtypes reach DeviceNotSupported only through this constructor, so the argument order
        /// here fixes theirs.
        /// </summary>
        public RDMNotSupported(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            List<VimException.LocalizableMessage> faultMessage,
            string device,
            string reason
        )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, device, reason)
        {
        }
    }
}

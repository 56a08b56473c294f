/*
 * Declares the narrowest type in a chain: it derives from RDMNotSupported, which derives from
 * DeviceNotSupported. Neither it nor RDMNotSupported adds state. The constructor passes all
 * fourteen arguments, device and reason last, up that chain unchanged.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class PhysCompatRDMNotSupported : RDMNotSupported
    {
        /// <summary>
        /// The empty body means device and reason reach DeviceNotSupported exactly as given.
        /// </summary>
        public PhysCompatRDMNotSupported(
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

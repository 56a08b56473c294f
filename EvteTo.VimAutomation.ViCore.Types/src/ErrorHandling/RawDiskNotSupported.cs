/*
 * Defines a second direct subtype of DeviceNotSupported beside RDMNotSupported, with the same
 * fourteen-argument constructor and no state of its own. Device and reason go straight to
 * DeviceNotSupported, so only its type sets this fault apart from RDMNotSupported.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class RawDiskNotSupported : DeviceNotSupported
    {
        /// <summary>
        /// Nothing is validated or stored here.
        /// </summary>
        public RawDiskNotSupported(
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

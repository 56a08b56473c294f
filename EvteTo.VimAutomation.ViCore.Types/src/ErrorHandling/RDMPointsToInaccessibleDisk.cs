/*
 * Declares a CannotAccessVmDisk subtype with no added members. Its constructor takes the twelve
 * shared arguments plus device, backing, connected and fault, sixteen in all. It forwards them
 * unchanged and in order to CannotAccessVmDisk.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;
    using System.Collections.Generic;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    public class RDMPointsToInaccessibleDisk : CannotAccessVmDisk
    {
        /// <summary>
        /// The empty body means every value, including the bool connected and the MethodFault
        /// fault, is passed on and never stored by this class.
        /// </summary>
        public RDMPointsToInaccessibleDisk(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            List< object > dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            List< VimException.LocalizableMessage > faultMessage,
            string device,
            string backing,
            bool connected,
            VimException.MethodFault fault
        )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, device, backing, connected, fault)
        {
        }
    }
}

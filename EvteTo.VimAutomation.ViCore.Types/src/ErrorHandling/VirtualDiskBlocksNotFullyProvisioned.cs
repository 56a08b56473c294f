/*
 * Declares a DeviceBackingNotSupported subtype that keeps no state of its own. Its constructor
 * accepts the twelve common fault values plus the device, reason and backing strings, and hands
 * all fifteen to the DeviceBackingNotSupported constructor in that order.
 */
using System.Collections.Generic;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    using System;

    using EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling;

    #region classes

    /// <summary>
    /// Its constructor is the same as UnusedVirtualDiskBlocksNotScrubbed's, so only the runtime
    /// type separates the two. The three device strings must stay in the base order, because the
    /// compiler cannot tell them apart.
    /// </summary>
    public class VirtualDiskBlocksNotFullyProvisioned : DeviceBackingNotSupported
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the VirtualDiskBlocksNotFullyProvisioned class.
        /// </summary>
        public VirtualDiskBlocksNotFullyProvisioned
        (
            System.String errorId,
            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
            System.String message,
            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
            Object targetObject,
            Exception innerException,
            String recommendedAction,
            String connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
            List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
            System.String device,
            System.String reason,
            System.String backing
        ) : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, device, reason, backing)
        {
        }

        #endregion
    }

    #endregion
}

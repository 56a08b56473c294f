/*
 * Adds a free-text description to OvfConsumerCallbackFault. The extension key and name are passed
 * up and held by the base; only the description lives in this class.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConsumerCommunicationError : OvfConsumerCallbackFault {
        private string _description;

    /// <summary>
    /// The last parameter, description, is the only one not forwarded. The other fourteen reach
    /// OvfConsumerCallbackFault in the same order.
    /// </summary>
    public OvfConsumerCommunicationError(
        string errorId,
        VimException.ErrorCategory errorCategory,
        string message,
        VimException.VimExceptionSeverity severity,
        object targetObject,
        System.Exception innerException,
        string recommendedAction,
        string connectionId,
        string dynamicType,
        List<object> dynamicPropertyInternal,
        VimException.MethodFault faultCause,
        List<VimException.LocalizableMessage> faultMessage,
        string extensionKey,
        string extensionName,
        string description
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                extensionKey,
                extensionName) {
        _description = description;
    }
        /// <summary>
        /// Read-write and unchecked; null is allowed.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

}
}

/*
 * Stores an extension key, an extension name and a message on a VmConfigFault. Like
 * OvfConsumerPowerOnFault, it repeats the extension fields instead of inheriting them from
 * OvfConsumerCallbackFault. Code that reads them must therefore test for this type specifically.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConsumerValidationFault : VmConfigFault {
        private string _extensionKey;
        
        private string _extensionName;
        
        private string _messageInternal;

    /// <summary>
    /// The base receives only the twelve shared arguments. The three extra strings are stored here
    /// in the order they appear.
    /// </summary>
    public OvfConsumerValidationFault(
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
        string messageInternal
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
        _extensionKey = extensionKey;
        _extensionName = extensionName;
        // messageInternal is kept apart from the message argument passed to the base. The two
        // strings may differ, and neither one overwrites the other.
        _messageInternal = messageInternal;
    }
        public string ExtensionKey
        {
            get
            {
                return _extensionKey;
            }
            set
            {
                _extensionKey = value;
            }
        }
        public string ExtensionName
        {
            get
            {
                return _extensionName;
            }
            set
            {
                _extensionName = value;
            }
        }
        /// <summary>
        /// Read-write with no validation.
        /// </summary>
        public string MessageInternal
        {
            get
            {
                return _messageInternal;
            }
            set
            {
                _messageInternal = value;
            }
        }

}
}

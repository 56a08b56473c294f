/*
 * Extends OvfFault with an extension key and an extension name, which it stores and exposes as
 * read-write properties. It is the base of OvfConsumerCommunicationError, OvfConsumerFault and
 * OvfConsumerInvalidSection. Those classes pass the two values up through this constructor, so
 * subclasses read them through the inherited properties rather than holding their own copies.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConsumerCallbackFault : OvfFault {
        private string _extensionKey;
        
        private string _extensionName;

    /// <summary>
    /// The twelve shared arguments go unchanged to OvfFault. The two extension values are assigned
    /// afterward without checks.
    /// </summary>
    public OvfConsumerCallbackFault(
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
        string extensionName
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
        _extensionKey = extensionKey;
        _extensionName = extensionName;
    }
        /// <summary>
        /// Plain accessors, so a subclass or caller can overwrite either value after construction.
        /// </summary>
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

}
}

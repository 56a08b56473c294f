/*
 * Extends OvfConsumerCallbackFault with an error key, a message and a list of string key/value
 * parameters. The extension key and name go to the base class. The three new values are stored
 * here and exposed through read-write properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConsumerFault : OvfConsumerCallbackFault {
        private string _errorKey;
        
        private string _messageInternal;
        
        /// <summary>
        /// Holds the caller's list reference itself, not a copy. Keys may repeat, because a list,
        /// unlike a dictionary, does not reject duplicate keys.
        /// </summary>
        private List<KeyValuePair<string, string>> _paramsInternal;

    /// <summary>
    /// Forwards the first fourteen arguments to the base, then stores the last three without
    /// checks.
    /// </summary>
    public OvfConsumerFault(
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
        string errorKey,
        string messageInternal,
        List<KeyValuePair<string, string>> paramsInternal
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                extensionKey,
                extensionName) {
        _errorKey = errorKey;
        _messageInternal = messageInternal;
        // Because the reference is shared, later changes the caller makes to that list show up
        // through ParamsInternal, and the reverse is also true.
        _paramsInternal = paramsInternal;
    }
        public string ErrorKey
        {
            get
            {
                return _errorKey;
            }
            set
            {
                _errorKey = value;
            }
        }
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
        /// <summary>
        /// Setting this replaces the whole list. null is accepted, so readers must handle a missing
        /// list.
        /// </summary>
        public List<KeyValuePair<string, string>> ParamsInternal
        {
            get
            {
                return _paramsInternal;
            }
            set
            {
                _paramsInternal = value;
            }
        }

}
}

/*
 * Carries an extension key, an extension name and a description on top of InvalidState. The first
 * two match OvfConsumerCallbackFault's properties, but this class derives from InvalidState
 * instead. It therefore holds its own fields for all three, and a type test for
 * OvfConsumerCallbackFault does not match it.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConsumerPowerOnFault : InvalidState {
        private string _extensionKey;
        
        private string _extensionName;
        
        private string _description;

    /// <summary>
    /// All twelve shared arguments go to InvalidState unchanged. The three extra values are
    /// assigned after the base constructor returns, and none of them are checked.
    /// </summary>
    public OvfConsumerPowerOnFault(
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
                faultMessage) {
        _extensionKey = extensionKey;
        _extensionName = extensionName;
        _description = description;
    }
        /// <summary>
        /// Defined here, not inherited, so changing it does not touch any OvfConsumerCallbackFault
        /// field.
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
        /// <summary>
        /// Description is unchecked, and null passes through.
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

/*
 * Describes an extension fault whose extra datum is a namespace prefix that was not defined.
 * Construction runs in two steps: OvfConsumerCallbackFault first receives the common fault
 * arguments with the extension key and name, then this class assigns the prefix to its private
 * field. The Prefix property exposes that field for reading and replacing.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// An extension fault naming a namespace prefix that was not defined.
    /// </summary>
    public class OvfConsumerUndefinedPrefix : OvfConsumerCallbackFault {
        /// <summary>
        /// The prefix text as given, with no trimming and no check for null or empty.
        /// </summary>
        private string _prefix;

    /// <summary>
    /// Extension key and name go to the base; prefix is stored here as given.
    /// </summary>
    public OvfConsumerUndefinedPrefix(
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
        string prefix
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                extensionKey,
                extensionName) {
        _prefix = prefix;
    }
        /// <summary>
        /// Setting replaces the stored prefix directly and leaves the extension key and name on the
        /// base unchanged.
        /// </summary>
        public string Prefix
        {
            get
            {
                return _prefix;
            }
            set
            {
                _prefix = value;
            }
        }

}
}

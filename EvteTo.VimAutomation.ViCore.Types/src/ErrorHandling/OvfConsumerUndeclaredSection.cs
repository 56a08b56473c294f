/*
 * Builds an extension fault whose one added datum is the qualified type of a section the extension
 * did not declare. The constructor hands the twelve common fault arguments plus the extension key
 * and name to OvfConsumerCallbackFault, which keeps the key and name, then stores the section type
 * in its own field. QualifiedSectionType reads and writes that same field, so the value can be
 * replaced after construction.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// An extension fault naming a section type the extension did not declare.
    /// </summary>
    public class OvfConsumerUndeclaredSection : OvfConsumerCallbackFault {
        /// <summary>
        /// Holds the section type text exactly as passed; null stays null.
        /// </summary>
        private string _qualifiedSectionType;

    /// <summary>
    /// Extension identity goes to the base; the qualified section type is stored here unchecked.
    /// </summary>
    public OvfConsumerUndeclaredSection(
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
        string qualifiedSectionType
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                extensionKey,
                extensionName) {
        _qualifiedSectionType = qualifiedSectionType;
    }
        /// <summary>
        /// The setter does no validation, so assigning null or an empty string simply overwrites
        /// the stored type.
        /// </summary>
        public string QualifiedSectionType
        {
            get
            {
                return _qualifiedSectionType;
            }
            set
            {
                _qualifiedSectionType = value;
            }
        }

}
}

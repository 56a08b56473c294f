/*
 * Extends OvfInvalidPackage with the names of an element and an attribute. The constructor hands
 * the shared fault arguments plus lineNumber to the base, which keeps the line number. It then
 * stores the two names here, and both can be read and written through properties.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfAttribute : OvfInvalidPackage {
        private string _elementName;
        
        private string _attributeName;

    /// <summary>
    /// lineNumber is not stored in this class. It is passed as the last base argument, and
    /// OvfInvalidPackage keeps it in its LineNumber property.
    /// </summary>
    public OvfAttribute(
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
        int lineNumber,
        string elementName,
        string attributeName
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                lineNumber) {
        // Both names are stored as passed, without checks; either may be null.
        _elementName = elementName;
        _attributeName = attributeName;
    }
        public string ElementName
        {
            get
            {
                return _elementName;
            }
            set
            {
                _elementName = value;
            }
        }
        /// <summary>
        /// Independent of ElementName; setting one leaves the other unchanged.
        /// </summary>
        public string AttributeName
        {
            get
            {
                return _attributeName;
            }
            set
            {
                _attributeName = value;
            }
        }

}
}

/*
 * Adds a line number and a description to OvfConsumerCallbackFault and stores both here, while the
 * extension key and name go to the base. OvfInvalidPackage also has a LineNumber, but this type
 * does not derive from it, so the two line numbers are separate fields in unrelated branches of
 * OvfFault.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfConsumerInvalidSection : OvfConsumerCallbackFault {
        private int _lineNumber;
        
        private string _description;

    /// <summary>
    /// Sixteen parameters in all: the first fourteen are forwarded unchanged, and lineNumber and
    /// description are kept here.
    /// </summary>
    public OvfConsumerInvalidSection(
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
        int lineNumber,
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
        // lineNumber is an int and is not range-checked, so zero or negative values are stored as
        // given.
        _lineNumber = lineNumber;
        _description = description;
    }
        public int LineNumber
        {
            get
            {
                return _lineNumber;
            }
            set
            {
                _lineNumber = value;
            }
        }
        /// <summary>
        /// Unchecked string that may be null.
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

/*
 * Extends OvfFault with a line number. It is the base of OvfAttribute and OvfConstraint, which
 * pass their lineNumber argument here, so the value is stored once and read through the inherited
 * LineNumber property.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OvfInvalidPackage : OvfFault {
        private int _lineNumber;

    /// <summary>
    /// The twelve shared arguments go unchanged to OvfFault, and lineNumber is kept here.
    /// </summary>
    public OvfInvalidPackage(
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
        int lineNumber
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
        // No range is enforced, so zero or negative values are stored as given.
        _lineNumber = lineNumber;
    }
        /// <summary>
        /// Read-write; setting it from any subclass changes the single stored line number.
        /// </summary>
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

}
}

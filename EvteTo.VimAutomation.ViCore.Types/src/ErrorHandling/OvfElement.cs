/*
 * Names the element where an appliance package went wrong and relies on OvfInvalidPackage for the
 * line number. The constructor forwards the common arguments and lineNumber to that base, then
 * stores the name here; OvfDuplicateElement reuses this constructor and Name without adding
 * fields.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// A package fault naming one element, with the inherited line number.
    /// </summary>
    public class OvfElement : OvfInvalidPackage {
        /// <summary>
        /// Stays null if null was passed; nothing here requires a value.
        /// </summary>
        private string _name;

    /// <summary>
    /// lineNumber goes to OvfInvalidPackage; name is stored here, unchecked.
    /// </summary>
    public OvfElement(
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
        string name
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage,
                lineNumber) {
        _name = name;
    }
        /// <summary>
        /// Writable after construction, so Name and the inherited LineNumber can drift apart if
        /// only one is changed.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

}
}

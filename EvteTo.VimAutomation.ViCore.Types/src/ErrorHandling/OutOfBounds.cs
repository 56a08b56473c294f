/*
 * Defines a VimFault subtype that adds one piece of data, an argument name. The constructor sets
 * it in a private field, and a read-write property exposes it.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class OutOfBounds : VimFault {
        private string _argumentName;

    /// <summary>
    /// The first twelve parameters go to the VimFault constructor unchanged. argumentName is stored
    /// only after the base constructor has run, and it is not checked, so a null or empty value
    /// stays as given.
    /// </summary>
    public OutOfBounds(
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
        string argumentName
            ) : base(errorId, errorCategory, message, severity, targetObject, innerException, 
                recommendedAction,
                connectionId,
                dynamicType, 
                dynamicPropertyInternal,
                faultCause, 
                faultMessage) {
        _argumentName = argumentName;
    }
        /// <summary>
        /// Plain accessor with no validation; a later set replaces the value the constructor
        /// stored.
        /// </summary>
        public string ArgumentName
        {
            get
            {
                return _argumentName;
            }
            set
            {
                _argumentName = value;
            }
        }

}
}

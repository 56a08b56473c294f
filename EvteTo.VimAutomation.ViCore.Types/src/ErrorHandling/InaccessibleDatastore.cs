/*
 * Defines an InvalidDatastore subtype that adds one string, Detail. The constructor forwards the
 * twelve common fault arguments plus datastore and name to InvalidDatastore, then keeps detail
 * locally.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class InaccessibleDatastore : InvalidDatastore
    {
        private string _detail;
        /// <summary>
        /// Parameter order matters here. datastore and name go to the base as its last two
        /// arguments, while detail, the final string, is the only one stored in this class, and
        /// swapping any of the three strings still compiles.
        /// </summary>
        public InaccessibleDatastore(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string datastore, string name, string detail) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, datastore, name)
        {
            _detail = detail;
        }
        /// <summary>
        /// Read-write, with no checks.
        /// </summary>
        public string Detail
        {
            get
            {
                return _detail;
            }
            
            set
            {
                _detail = value;
            }
        }
    }
}

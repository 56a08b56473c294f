/*
 * Defines a VmConfigFault subtype that adds a single string, Reason, to the twelve common fault
 * arguments. The constructor forwards the twelve to VmConfigFault and keeps the string.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class GenericVmConfigFault : VmConfigFault
    {
        private string _reason;
        /// <summary>
        /// reason is stored as given, so a null or empty string passes through without validation.
        /// </summary>
        public GenericVmConfigFault(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string reason) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _reason = reason;
        }
        /// <summary>
        /// This is a plain read-write property over _reason. Setting it after construction changes
        /// what every later reader sees.
        /// </summary>
        public string Reason
        {
            get
            {
                return _reason;
            }
            
            set
            {
                _reason = value;
            }
        }
    }
}

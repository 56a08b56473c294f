/*
 * Defines a VmFaultToleranceIssue subtype that pairs a host string with a list of MethodFault
 * values. The constructor forwards the twelve common fault arguments to VmFaultToleranceIssue and
 * stores both extras, which plain properties expose for reading and replacement.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class IncompatibleHostForFtSecondary : VmFaultToleranceIssue
    {
        /// <summary>
        /// Stored as given, and no check ties it to the entries in _error.
        /// </summary>
        private string _host;
        /// <summary>
        /// Keeps the caller's list reference, so later edits the caller makes to that list appear
        /// through Error. Null is accepted.
        /// </summary>
        private List<MethodFault> _error;
        public IncompatibleHostForFtSecondary(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string host, List<MethodFault> error) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _host = host;
            _error = error;
        }
        public string Host
        {
            get
            {
                return _host;
            }
            
            set
            {
                _host = value;
            }
        }
        /// <summary>
        /// Setting Error swaps in a whole new list; it does not merge with the previous one.
        /// </summary>
        public List<MethodFault> Error
        {
            get
            {
                return _error;
            }
            
            set
            {
                _error = value;
            }
        }
    }
}

/*
 * Defines a VmFaultToleranceIssue subtype that adds two strings, HostName and Reason. The
 * constructor forwards the twelve common fault arguments to VmFaultToleranceIssue and then stores
 * the two strings, which callers read and write through plain properties.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class HostIncompatibleForFaultTolerance : VmFaultToleranceIssue
    {
        /// <summary>
        /// Stored as given; null or empty names are not rejected.
        /// </summary>
        private string _hostName;
        private string _reason;
        /// <summary>
        /// hostName and reason are both strings in adjacent positions, so swapping them at a call
        /// site compiles and silently exchanges the values.
        /// </summary>
        public HostIncompatibleForFaultTolerance(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string hostName, string reason) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _hostName = hostName;
            _reason = reason;
        }
        public string HostName
        {
            get
            {
                return _hostName;
            }
            
            set
            {
                _hostName = value;
            }
        }
        /// <summary>
        /// Independent of HostName: setting one never changes the other.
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

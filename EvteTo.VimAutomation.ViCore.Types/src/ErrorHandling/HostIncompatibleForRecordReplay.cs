/*
 * Defines a VimFault subtype that holds two strings, a host name and a reason. It has the same
 * fields and constructor shape as HostIncompatibleForFaultTolerance but a different base class.
 * The constructor forwards the twelve common fault arguments to VimFault and stores the two
 * strings.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class HostIncompatibleForRecordReplay : VimFault
    {
        private string _hostName;
        private string _reason;
        /// <summary>
        /// The two extra strings come last, host name first. Because they share a type, a swapped
        /// pair compiles without error.
        /// </summary>
        public HostIncompatibleForRecordReplay(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string hostName, string reason) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _hostName = hostName;
            _reason = reason;
        }
        /// <summary>
        /// A plain read-write property. Neither it nor Reason validates its value.
        /// </summary>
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

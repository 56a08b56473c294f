/*
 * Extends VmFaultToleranceIssue with a host string, a hostName string and a list of MethodFault
 * values. After the twelve shared fault arguments go to the base constructor, the three values are
 * stored in private fields. Read-write Host, HostName and Errors properties expose them.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FtIssuesOnHost : VmFaultToleranceIssue
    {
        private string _host;
        private string _hostName;
        private List<VimException.MethodFault> _errors;

        // Constructors
        public FtIssuesOnHost(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string host, string hostName, List<VimException.MethodFault> errors ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            _host = host;
            _hostName = hostName;
            // The errors list is kept by reference, not copied, so later changes to the caller's
            // list show through Errors; an empty list and null are both stored as given and remain
            // distinct states.
            _errors = errors;
        }

        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        public List<VimException.MethodFault> Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }

    }

}

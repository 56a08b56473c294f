/*
 * Defines an exception type in the fault tolerance issue family that records one extra value, the
 * host name. The twelve shared error arguments go unchanged to the VmFaultToleranceIssue
 * constructor, and only then is the name stored.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// A fault tolerance issue that adds a host name, stored unchecked; the field can be
    /// overwritten through the setter.
    /// </summary>
    public class FaultToleranceNotLicensed : VmFaultToleranceIssue
    {
        private string _hostName;

        // Constructors
        public FaultToleranceNotLicensed(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string hostName ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // Runs after the base constructor has finished, so base construction never sees this
            // value; a null or empty name is kept as passed.
            _hostName = hostName;
        }

        public string HostName
        {
            get { return _hostName; }
            // The setter changes only this field, so the message text given at construction can
            // later disagree with HostName.
            set { _hostName = value; }
        }

    }

}

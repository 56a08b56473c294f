/*
 * Extends MigrationFault with two host strings, hostName and host. The constructor stores them
 * after the twelve shared arguments are passed to the MigrationFault constructor.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FaultToleranceAntiAffinityViolated : MigrationFault
    {
        private string _hostName;
        private string _host;

        // Constructors
        public FaultToleranceAntiAffinityViolated(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string hostName, string host ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // HostName and Host are held separately and never reconciled, so changing one through
            // its setter leaves the other untouched; null or empty values are accepted.
            _hostName = hostName;
            _host = host;
        }

        public string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }

    }

}

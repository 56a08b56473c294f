/*
 * Extends MigrationFault with a boolean atSourceHost and two strings, failedHostName and
 * failedHost. The constructor passes the twelve shared fault arguments to MigrationFault, then
 * stores the three extra values in private fields that read-write properties expose.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class MigrationFeatureNotSupported : MigrationFault
    {
        private bool _atSourceHost;
        private string _failedHostName;
        private string _failedHost;

        // Constructors
        public MigrationFeatureNotSupported(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, bool atSourceHost, string failedHostName, string failedHost ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // AtSourceHost is an independent flag; nothing here ties it to FailedHost or
            // FailedHostName, so a caller that replaces one through its setter has to keep the
            // others consistent itself.
            _atSourceHost = atSourceHost;
            _failedHostName = failedHostName;
            _failedHost = failedHost;
        }

        public bool AtSourceHost
        {
            get { return _atSourceHost; }
            set { _atSourceHost = value; }
        }

        public string FailedHostName
        {
            get { return _failedHostName; }
            set { _failedHostName = value; }
        }

        public string FailedHost
        {
            get { return _failedHost; }
            set { _failedHost = value; }
        }

    }

}

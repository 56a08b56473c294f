/*
 * Defines a migration fault exception that records a build string next to the shared error data.
 * The twelve common arguments go unchanged to MigrationFault, and the build value is assigned
 * afterwards.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// A migration fault that adds a build string, stored as passed and not parsed or compared
    /// here.
    /// </summary>
    public class FaultToleranceNotSameBuild : MigrationFault
    {
        private string _build;

        // Constructors
        public FaultToleranceNotSameBuild(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string build ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // Assigned last, after base construction; null or empty is kept as passed, with no
            // parsing.
            _build = build;
        }

        public string Build
        {
            get { return _build; }
            // Overwriting Build leaves the constructor's message untouched, so the message and
            // Build can stop matching.
            set { _build = value; }
        }

    }

}

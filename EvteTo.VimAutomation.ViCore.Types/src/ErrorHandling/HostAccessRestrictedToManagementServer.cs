/*
 * Defines a subtype of NotSupported, which also appears in this document, that adds one string,
 * ManagementServer. Its constructor requires all twelve common arguments, even though NotSupported
 * defaults nine of them, forwards them, and stores the string.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class HostAccessRestrictedToManagementServer : NotSupported
    {
        /// <summary>
        /// Stored as given; null is allowed.
        /// </summary>
        private string _managementServer;
        /// <summary>
        /// Because severity is passed explicitly, NotSupported's default of
        /// VimExceptionSeverity.Error never applies here, and whatever the caller gives is used.
        /// </summary>
        public HostAccessRestrictedToManagementServer(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string managementServer) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _managementServer = managementServer;
        }
        /// <summary>
        /// A plain get/set over _managementServer with no checks.
        /// </summary>
        public string ManagementServer
        {
            get
            {
                return _managementServer;
            }
            
            set
            {
                _managementServer = value;
            }
        }
    }
}

/*
 * Exception type over VimFault that adds a single string, hostName, to the twelve common fault
 * arguments. The base receives the common arguments first, and then the constructor stores
 * hostName in _hostName. The HostName property returns and replaces that field directly, so it may
 * hold null or be changed after the exception is created.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class CannotDisconnectHostWithFaultToleranceVm : VimFault {
        /// <summary>
        /// Not passed to the base, so the HostName property is the only way to read it.
        /// </summary>
        private string _hostName;

        public CannotDisconnectHostWithFaultToleranceVm (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            string hostName)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
            _hostName = hostName;
        }

        public string HostName {
            get {
                return _hostName;
            }
            set {
                _hostName = value;
            }
        }
    }
}

/*
 * Exception type under OvfExport that adds two values to the common fault data: an untyped
 * cdromInternal object and a filename string. The constructor lets the base take the twelve shared
 * arguments and then stores both extras. CdromInternal and Filename read and replace those fields
 * directly, with no type or null check.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    public class ConnectedIso : OvfExport {
        /// <summary>
        /// Typed as object, so callers reading CdromInternal must cast it themselves, and any
        /// value, including null, is accepted.
        /// </summary>
        private object _cdromInternal;
        private string _filename;

        public ConnectedIso (string errorId, VimException.ErrorCategory errorCategory, string message,
            VimException.VimExceptionSeverity severity, object targetObject, Exception innerException,
            string recommendedAction, string connectionId, string dynamicType,
            List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage,
            object cdromInternal, string filename)
            : base (errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType,
            dynamicPropertyInternal, faultCause, faultMessage) {
            _cdromInternal = cdromInternal;
            _filename = filename;
        }

        public object CdromInternal {
            get {
                return _cdromInternal;
            }
            set {
                _cdromInternal = value;
            }
        }

        public string Filename {
            get {
                return _filename;
            }
            set {
                _filename = value;
            }
        }
    }
}

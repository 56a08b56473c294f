/*
 * Extends NasConfigFault with a remote host and a remote path for an invalid network resource
 * fault. The constructor forwards the twelve common fault arguments plus name to NasConfigFault,
 * which stores name, and keeps remoteHost and remotePath here, each behind a read-write property.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
    
    
    public class InvalidNetworkResource : NasConfigFault {
        
        private string _remoteHost;
        
        private string _remotePath;
        
        /// <summary>
        /// Three adjacent strings follow the common arguments in the order name, remoteHost,
        /// remotePath; a call that swaps any of them compiles but stores the values in the wrong
        /// places.
        /// </summary>
        public InvalidNetworkResource(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string name, string remoteHost, string remotePath) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, name) {
            _remoteHost = remoteHost;
            _remotePath = remotePath;
        }
        
        public string RemoteHost {
            get {
                return _remoteHost;
            }
            set {
                _remoteHost = value;
            }
        }
        
        public string RemotePath {
            get {
                return _remotePath;
            }
            set {
                _remotePath = value;
            }
        }
    }
}

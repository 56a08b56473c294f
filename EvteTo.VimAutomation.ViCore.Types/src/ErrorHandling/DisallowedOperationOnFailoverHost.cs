/*
 * Adds two strings, a host and a hostname, to the shared details that RuntimeFault receives from
 * the first twelve constructor arguments. The two strings are stored independently and nothing
 * keeps them in step, so calling one setter leaves the other value unchanged. Null or empty values
 * are kept exactly as given.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DisallowedOperationOnFailoverHost : RuntimeFault
    {
        private string _host;
        private string _hostname;
        
        /// <summary>
        /// The last two parameters are both strings and are matched by position only. Passing them
        /// in the wrong order compiles but swaps what Host and Hostname return.
        /// </summary>
        public DisallowedOperationOnFailoverHost(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string host, string hostname) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._host = host;
            this._hostname = hostname;
        }
        
        public string Host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }
        
        public string Hostname
        {
            get
            {
                return this._hostname;
            }
            set
            {
                this._hostname = value;
            }
        }
    }
}

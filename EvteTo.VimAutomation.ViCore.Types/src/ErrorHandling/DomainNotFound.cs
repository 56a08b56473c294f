/*
 * Adds a domain name string to the fault details handled by ActiveDirectoryFault. The constructor
 * forwards thirteen arguments to the base: the twelve shared ones plus a nullable error code. It
 * keeps only the final domainName itself.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DomainNotFound : ActiveDirectoryFault
    {
        private string _domainName;
        
        /// <summary>
        /// errorCode is a nullable int and goes straight to the base class. A null code is
        /// therefore passed through as null rather than turned into a number here. domainName is
        /// stored without any check.
        /// </summary>
        public DomainNotFound(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, System.Nullable<int> errorCode, string domainName) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, errorCode)
        {
            this._domainName = domainName;
        }
        
        public string DomainName
        {
            get
            {
                return this._domainName;
            }
            set
            {
                this._domainName = value;
            }
        }
    }
}

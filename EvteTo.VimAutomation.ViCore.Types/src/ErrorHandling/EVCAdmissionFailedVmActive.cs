/*
 * Adds no fields. The fourteen constructor arguments pass unchanged to EVCAdmissionFailed, then to
 * NotSupportedHostInCluster and NotSupportedHost, which keeps productName and productVersion. This
 * class records no further value, so only its type distinguishes it from the other
 * EVCAdmissionFailed variants.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class EVCAdmissionFailedVmActive : EVCAdmissionFailed
    {
        public EVCAdmissionFailedVmActive(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, productName, productVersion)
        {
        }
    }
}

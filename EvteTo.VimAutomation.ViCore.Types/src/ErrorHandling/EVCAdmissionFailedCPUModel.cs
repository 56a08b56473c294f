/*
 * Holds no state of its own: the constructor passes all fourteen arguments to EVCAdmissionFailed,
 * and only the type separates this case from its siblings. ProductName and ProductVersion come
 * from the product arguments stored by NotSupportedHost. For example, the value passed here as
 * productName is what ProductName later returns.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class EVCAdmissionFailedCPUModel : EVCAdmissionFailed
    {
        public EVCAdmissionFailedCPUModel(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, productName, productVersion)
        {
        }
    }
}

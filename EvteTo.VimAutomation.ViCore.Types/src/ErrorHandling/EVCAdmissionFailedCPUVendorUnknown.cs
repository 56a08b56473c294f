/*
 * Adds no fields. All fourteen constructor arguments go to EVCAdmissionFailed and from there to
 * NotSupportedHost, which stores productName and productVersion. Unlike
 * EVCAdmissionFailedCPUVendor, it holds no vendor strings. Code reading this fault has only the
 * shared details plus the product name and version to work with.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class EVCAdmissionFailedCPUVendorUnknown : EVCAdmissionFailed
    {
        public EVCAdmissionFailedCPUVendorUnknown(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, productName, productVersion)
        {
        }
    }
}

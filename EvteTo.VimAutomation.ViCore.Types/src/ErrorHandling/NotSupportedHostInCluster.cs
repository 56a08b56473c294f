/*
 * Adds no fields and only relays: its fourteen constructor arguments go to NotSupportedHost in the
 * same order, and that class stores productName and productVersion. EVCAdmissionFailed calls this
 * constructor, so any change to its parameter list must be matched there and in each
 * EVCAdmissionFailed variant.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class NotSupportedHostInCluster : NotSupportedHost
    {
        public NotSupportedHostInCluster(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string productName, string productVersion) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, productName, productVersion)
        {
        }
    }
}

/*
 * Adds no state of its own. All fourteen constructor arguments go unchanged and in the same order
 * to InvalidDeviceSpec, including the property name and device index that the base class takes as
 * its last two. Only the type itself sets this fault apart from its base, so code that must react
 * to it has to test for this class.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DisallowedDiskModeChange : InvalidDeviceSpec
    {
        public DisallowedDiskModeChange(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, string property, int deviceIndex) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, property, deviceIndex)
        {
        }
    }
}

/*
 * Carries only the shared fault details. The constructor forwards its twelve arguments unchanged
 * to VimFault and does nothing else. This type therefore differs from its base only by its type,
 * which is the one thing code inspecting faults can test for.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DrsDisabledOnVm : VimFault
    {
        public DrsDisabledOnVm(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}

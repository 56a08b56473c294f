/*
 * Holds no data beyond what MigrationFault receives: the constructor passes all twelve of its
 * arguments to the base in the same order and has an empty body. Code that needs to tell this
 * fault apart from other migration faults can do so only by its type.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DiskMoveTypeNotSupported : MigrationFault
    {
        public DiskMoveTypeNotSupported(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
        }
    }
}

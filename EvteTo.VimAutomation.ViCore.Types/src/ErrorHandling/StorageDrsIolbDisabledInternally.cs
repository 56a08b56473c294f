/*
 * Declares a VimFault-derived exception that adds nothing to its base. The constructor takes the
 * same twelve fault arguments as the other fault types in this namespace, errorId through
 * faultMessage, and forwards them to the base constructor in the same order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Only the twelve-argument constructor exists, so code creating this exception has to supply
    /// every argument, even those it has no value for. A catch for VimFault placed earlier would
    /// take this exception before any catch written for this type.
    /// </summary>
    public class StorageDrsIolbDisabledInternally : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VimFault
    {
        #region Constructors
        // Create a new StorageDrsIolbDisabledInternally exception with the specified
        // properties
        public StorageDrsIolbDisabledInternally(string errorId,
                                                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory,
                                                string message,
                                                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity,
                                                object targetObject,
                                                System.Exception innerException,
                                                string recommendedAction,
                                                string connectionId,
                                                string dynamicType,
                                                System.Collections.Generic.List<object> dynamicPropertyInternal,
                                                EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause,
                                                System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage) {}

        #endregion
    }
}

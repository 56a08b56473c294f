/*
 * Declares an exception derived from InvalidVmConfig that adds no fields. Its constructor takes
 * the twelve shared fault arguments plus a string named property, and forwards all thirteen, in
 * that order, to the base constructor.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// The property argument goes to the base unchanged, so whatever the base does with it applies
    /// here as well. TooManyDevices has the same constructor shape and base, but neither type
    /// derives from the other, so a catch for one misses the other.
    /// </summary>
    public class SwapPlacementOverrideNotSupported : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidVmConfig
    {
        #region Constructors
        // Create a new SwapPlacementOverrideNotSupported exception with the specified
        // properties
        public SwapPlacementOverrideNotSupported(string errorId,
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
                                                 System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage,
                                                 string property)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, property) {}

        #endregion
    }
}

/*
 * Declares an exception derived from InvalidVmConfig that adds no fields. Its constructor takes
 * the twelve shared fault arguments plus a string named property, and passes all thirteen to the
 * base constructor in that order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Same constructor shape and base as SwapPlacementOverrideNotSupported, though neither type
    /// derives from the other. The property argument is handed on unchanged, and a catch for
    /// InvalidVmConfig takes both types.
    /// </summary>
    public class TooManyDevices : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.InvalidVmConfig
    {
        #region Constructors
        // Create a new TooManyDevices exception with the specified
        // properties
        public TooManyDevices(string errorId,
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

/*
 * Declares an exception derived from VimFault that carries no extra data. Its constructor passes
 * errorId through faultMessage, twelve arguments in all, to the base constructor unchanged and has
 * an empty body.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// There is no parameterless constructor, since declaring this one suppresses it. A catch for
    /// VimFault earlier in a handler chain would take this exception before any catch written for
    /// it alone.
    /// </summary>
    public class SwapDatastoreUnset : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VimFault
    {
        #region Constructors
        // Create a new SwapDatastoreUnset exception with the specified
        // properties
        public SwapDatastoreUnset(string errorId,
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

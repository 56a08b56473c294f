/*
 * Declares an exception derived from GuestOperationsFault that adds no data. Its constructor
 * forwards the twelve shared fault arguments, errorId through faultMessage, to the base
 * constructor in order and does nothing else.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Because this is the one declared constructor, the implicit parameterless one is not
    /// generated. A catch for GuestOperationsFault also catches this type unless a catch naming it
    /// comes first.
    /// </summary>
    public class TooManyGuestLogons : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.GuestOperationsFault
    {
        #region Constructors
        // Create a new TooManyGuestLogons exception with the specified
        // properties
        public TooManyGuestLogons(string errorId,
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

/*
 * Declares an exception derived from DvsFault with no state of its own; the constructor forwards
 * the twelve shared fault arguments, errorId through faultMessage, to the base constructor in
 * their declared order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Only the full twelve-argument constructor is available, since declaring it removes the
    /// implicit parameterless one. A catch for DvsFault also catches this type, so a more specific
    /// catch has to precede it.
    /// </summary>
    public class SwitchNotInUpgradeMode : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.DvsFault
    {
        #region Constructors
        // Create a new SwitchNotInUpgradeMode exception with the specified
        // properties
        public SwitchNotInUpgradeMode(string errorId,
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

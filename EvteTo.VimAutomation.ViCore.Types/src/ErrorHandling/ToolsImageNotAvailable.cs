/*
 * Declares an exception derived from VmToolsUpgradeFault that adds no fields; the constructor
 * takes the twelve shared fault arguments and hands them to the base constructor in their declared
 * order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// The chain runs ToolsImageNotAvailable, then VmToolsUpgradeFault, then VimFault, with each
    /// constructor forwarding the same twelve arguments. A catch at either ancestor level therefore
    /// takes this exception.
    /// </summary>
    public class ToolsImageNotAvailable : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VmToolsUpgradeFault
    {
        #region Constructors
        // Create a new ToolsImageNotAvailable exception with the specified
        // properties
        public ToolsImageNotAvailable(string errorId,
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

/*
 * Declares an exception derived from VmToolsUpgradeFault, which in turn derives from VimFault, and
 * adds nothing. The constructor passes the twelve shared fault arguments to the base constructor
 * unchanged and in order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// A catch for VmToolsUpgradeFault also catches this type, along with
    /// ToolsAutoUpgradeNotSupported, ToolsImageNotAvailable and ToolsImageSignatureCheckFailed. A
    /// handler meant for this case alone must therefore be placed before that broader catch.
    /// </summary>
    public class ToolsAlreadyUpgraded : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VmToolsUpgradeFault
    {
        #region Constructors
        // Create a new ToolsAlreadyUpgraded exception with the specified
        // properties
        public ToolsAlreadyUpgraded(string errorId,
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

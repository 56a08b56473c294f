/*
 * Declares the VimFault-derived exception that ToolsAlreadyUpgraded, ToolsAutoUpgradeNotSupported,
 * ToolsImageNotAvailable and ToolsImageSignatureCheckFailed extend. It adds no fields, and its
 * constructor forwards the twelve shared fault arguments to the VimFault constructor unchanged and
 * in order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Its constructor signature must stay in step with those four subclasses, since each calls it
    /// with exactly these twelve arguments. Changing the parameters breaks all four, and a catch
    /// for this type takes every one of them.
    /// </summary>
    public class VmToolsUpgradeFault : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VimFault
    {
        #region Constructors
        // Create a new VmToolsUpgradeFault exception with the specified
        // properties
        public VmToolsUpgradeFault(string errorId,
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

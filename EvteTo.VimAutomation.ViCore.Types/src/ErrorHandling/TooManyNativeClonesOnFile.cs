/*
 * Declares an exception derived from FileFault with no fields of its own. The constructor takes
 * errorId through faultMessage plus file, thirteen arguments in all, and passes them to the base
 * constructor unchanged and in order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Being the only declared constructor, it removes the implicit parameterless one. The file
    /// value is not kept here, so reading it back depends on what FileFault exposes.
    /// </summary>
    public class TooManyNativeClonesOnFile : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileFault
    {
        #region Constructors
        // Create a new TooManyNativeClonesOnFile exception with the specified
        // properties
        public TooManyNativeClonesOnFile(string errorId,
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
                                         string file)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, file) {}

        #endregion
    }
}

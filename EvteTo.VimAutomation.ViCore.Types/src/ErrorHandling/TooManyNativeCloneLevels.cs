/*
 * Declares a FileFault-derived exception that keeps no fields. Its constructor takes the twelve
 * shared fault arguments plus a string named file, and forwards all thirteen to the base
 * constructor in that order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// The file argument is passed on as received, so null or an empty path reaches the base
    /// unchanged. A catch for FileFault also catches this type, as it does
    /// TooManyNativeClonesOnFile and TooManyConcurrentNativeClones.
    /// </summary>
    public class TooManyNativeCloneLevels : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileFault
    {
        #region Constructors
        // Create a new TooManyNativeCloneLevels exception with the specified
        // properties
        public TooManyNativeCloneLevels(string errorId,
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

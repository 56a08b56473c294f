/*
 * Declares an exception derived from FileFault that keeps no fields. Its constructor takes the
 * twelve shared fault arguments and a string named file, and passes all thirteen in that order to
 * the base constructor.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// The file argument goes to the base unchanged. TooManyNativeCloneLevels and
    /// TooManyNativeClonesOnFile share this exact constructor and base, yet none of the three
    /// derives from another, so a catch for one misses the others while a catch for FileFault takes
    /// all three.
    /// </summary>
    public class TooManyConcurrentNativeClones : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.FileFault
    {
        #region Constructors
        // Create a new TooManyConcurrentNativeClones exception with the specified
        // properties
        public TooManyConcurrentNativeClones(string errorId,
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

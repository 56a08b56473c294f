/*
 * Declares an exception derived from DatastoreNotWritableOnHost that keeps nothing itself. The
 * constructor takes the twelve shared fault arguments plus three strings, datastore, name and
 * host, and passes all fifteen to the base constructor in that order, leaving those three values
 * to the base.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// datastore, name and host are all strings, so reordering them in the base call would still
    /// compile while handing the base the wrong values. A catch for DatastoreNotWritableOnHost also
    /// catches this type.
    /// </summary>
    public class SwapDatastoreNotWritableOnHost : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.DatastoreNotWritableOnHost
    {
        #region Constructors
        // Create a new SwapDatastoreNotWritableOnHost exception with the specified
        // properties
        public SwapDatastoreNotWritableOnHost(string errorId,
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
                                              string datastore,
                                              string name,
                                              string host)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, datastore, name, host) {}

        #endregion
    }
}

/*
 * Declares an exception derived from MigrationFeatureNotSupported that keeps no fields of its own.
 * Its constructor takes the twelve shared fault arguments plus atSourceHost, failedHostName and
 * failedHost, and passes all fifteen to the base constructor in that order, so handling those
 * three values is left to the base.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Keep the argument order in the base call matched to the base constructor's parameter list.
    /// failedHostName and failedHost are both strings, so swapping them would still compile but
    /// pass each value into the other's parameter.
    /// </summary>
    public class StorageVMotionNotSupported : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.MigrationFeatureNotSupported
    {
        #region Constructors
        // Create a new StorageVMotionNotSupported exception with the specified
        // properties
        public StorageVMotionNotSupported(string errorId,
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
                                          bool atSourceHost,
                                          string failedHostName,
                                          string failedHost)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, atSourceHost, failedHostName, failedHost) {}

        #endregion
    }
}

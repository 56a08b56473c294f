/*
 * Declares an exception derived from VirtualHardwareCompatibilityIssue that adds one string,
 * Datastore. The constructor forwards the twelve shared fault arguments to the base constructor,
 * then keeps datastore in a private field that the Datastore property exposes for reading and
 * writing.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class StorageVmotionIncompatible : EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling.VirtualHardwareCompatibilityIssue
    {
        #region Fields
        /// <summary>
        /// A plain string with no format checks; it is null when the constructor receives null.
        /// </summary>
        private string _datastore;
        #endregion

        #region Constructors
        // Create a new StorageVmotionIncompatible exception with the specified
        // properties
        public StorageVmotionIncompatible(string errorId,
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
                                          string datastore)
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            // Set only after the base constructor returns, since C# runs the base call before the
            // constructor body.
            this._datastore = datastore;
        }
        #endregion

        #region Properties and indexers
        /// <summary>
        /// datastore is not passed to the base constructor, so the base never sees it. The setter
        /// can replace it later without checks.
        /// </summary>
        public string Datastore
        {
            get {
                return this._datastore;
            }
            set {
                this._datastore = value;
            }
        }

        #endregion
    }
}

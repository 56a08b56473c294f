/*
 * Adds one integer, Disk, to the shared fault details that VirtualHardwareCompatibilityIssue
 * receives from the first twelve constructor arguments. The property reads and writes this one
 * field directly.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DiskNotSupported : VirtualHardwareCompatibilityIssue
    {
        /// <summary>
        /// A plain int with no range check, so zero and negative numbers are stored as given.
        /// Because it cannot be null, a missing value cannot be told apart from a real 0.
        /// </summary>
        private int _disk;
        
        public DiskNotSupported(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, int disk) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._disk = disk;
        }
        
        public int Disk
        {
            get
            {
                return this._disk;
            }
            set
            {
                this._disk = value;
            }
        }
    }
}

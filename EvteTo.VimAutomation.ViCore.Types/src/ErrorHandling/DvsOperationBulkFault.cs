/*
 * Adds a list of untyped objects to the fault details passed through DvsFault to VimFault. The
 * list can hold elements of any type, so whoever reads it must cast each entry.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DvsOperationBulkFault : DvsFault
    {
        /// <summary>
        /// The constructor stores the reference it receives, not a copy, so later changes to the
        /// caller's list show up through HostFaultInternal. A null argument leaves the property
        /// null. Assigning through the setter replaces the whole list reference.
        /// </summary>
        private System.Collections.Generic.List<object> _hostFaultInternal;
        
        public DvsOperationBulkFault(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, System.Collections.Generic.List<object> hostFaultInternal) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._hostFaultInternal = hostFaultInternal;
        }
        
        public System.Collections.Generic.List<object> HostFaultInternal
        {
            get
            {
                return this._hostFaultInternal;
            }
            set
            {
                this._hostFaultInternal = value;
            }
        }
    }
}

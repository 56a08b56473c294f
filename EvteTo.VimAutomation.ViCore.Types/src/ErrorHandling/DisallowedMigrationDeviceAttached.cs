/*
 * Extends MigrationFault with one extra slot holding a nested MethodFault. That slot is separate
 * from the faultCause argument, which goes to the base class with the other eleven shared
 * arguments. The constructor stores the extra fault reference as given, and the Fault property
 * reads or replaces that same reference.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class DisallowedMigrationDeviceAttached : MigrationFault
    {
        /// <summary>
        /// Distinct from faultCause. Both are MethodFault values, so swapping the last two
        /// constructor arguments would compile yet put each in the wrong slot. Null is stored as
        /// is.
        /// </summary>
        private EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault _fault;
        
        public DisallowedMigrationDeviceAttached(string errorId, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory errorCategory, string message, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault faultCause, System.Collections.Generic.List<EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage> faultMessage, EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault fault) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            this._fault = fault;
        }
        
        public EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault Fault
        {
            get
            {
                return this._fault;
            }
            set
            {
                this._fault = value;
            }
        }
    }
}

/*
 * Defines a device backing fault that adds nothing to InvalidDeviceSpec: its constructor forwards
 * every argument, including property and deviceIndex, to the base constructor in the same order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling {
    using EvteTo.VimAutomation.ViCore.Types.V1.Inventory;
    using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

    
    public class InvalidDeviceBacking : InvalidDeviceSpec {
        
        /// <summary>
        /// This class keeps no fields, so all fourteen arguments end up wherever the base
        /// constructor puts them.
        /// </summary>
        public InvalidDeviceBacking(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, System.Exception innerException, string recommendedAction, string connectionId, string dynamicType, System.Collections.Generic.List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage, string property, int deviceIndex) : 
                base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage, property, deviceIndex) {
        }
    }
}

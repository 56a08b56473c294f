/*
 * Declares a VimFault subtype that adds no fields or logic, so its distinct type is the only thing
 * it tells a handler beyond the data VimFault keeps. Code that checks for VimFault still matches
 * it through inheritance.
 */
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling 
{ 
    public class RecordReplayDisabled : VimFault {
        /// <summary>
        /// Hands all twelve arguments to the VimFault constructor unchanged and in the same order,
        /// with no null or range checks at this level.
        /// </summary>
        public RecordReplayDisabled(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            System.Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            System.Collections.Generic.List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            System.Collections.Generic.List<VimException.LocalizableMessage> faultMessage) : 
                base(
                    errorId,
                    errorCategory,
                    message,
                    severity,
                    targetObject,
                    innerException,
                    recommendedAction,
                    connectionId,
                    dynamicType,
                    dynamicPropertyInternal,
                    faultCause,
                    faultMessage) {}
    } 
} 

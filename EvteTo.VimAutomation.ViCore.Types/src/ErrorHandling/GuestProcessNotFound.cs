/*
 * Defines a GuestOperationsFault subtype that adds one 64-bit number, Pid, to the twelve common
 * fault arguments. The constructor forwards those twelve and stores the number.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class GuestProcessNotFound : GuestOperationsFault
    {
        /// <summary>
        /// Stored as a long exactly as passed. There is no range check, so zero or negative values
        /// are kept as they are.
        /// </summary>
        private long _pid;
        /// <summary>
        /// pid is the final parameter, after faultMessage.
        /// </summary>
        public GuestProcessNotFound(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, long pid) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _pid = pid;
        }
        /// <summary>
        /// This property is read-write, and the setter overwrites the number with no validation.
        /// </summary>
        public long Pid
        {
            get
            {
                return _pid;
            }
            
            set
            {
                _pid = value;
            }
        }
    }
}

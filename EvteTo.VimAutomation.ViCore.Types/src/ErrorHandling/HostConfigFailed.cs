/*
 * Defines a HostConfigFault subtype that carries a list of MethodFault values, Failure, in
 * addition to the twelve common fault arguments. The constructor forwards the twelve to
 * HostConfigFault.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class HostConfigFailed : HostConfigFault
    {
        /// <summary>
        /// Keeps the caller's list reference rather than a copy, so later changes to that list,
        /// made through either side, are seen by both.
        /// </summary>
        private List<MethodFault> _failure;
        public HostConfigFailed(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, List<MethodFault> failure) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _failure = failure;
        }
        /// <summary>
        /// The setter can swap in a different list or null, and nothing here checks either.
        /// </summary>
        public List<MethodFault> Failure
        {
            get
            {
                return _failure;
            }
            
            set
            {
                _failure = value;
            }
        }
    }
}

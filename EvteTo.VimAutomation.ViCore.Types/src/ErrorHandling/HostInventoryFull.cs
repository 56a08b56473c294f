/*
 * Defines a NotEnoughLicenses subtype that adds one integer, Capacity, to the twelve common fault
 * arguments. The constructor forwards the twelve to NotEnoughLicenses before storing the number.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class HostInventoryFull : NotEnoughLicenses
    {
        /// <summary>
        /// A 32-bit int stored as passed. There is no range check, so 0 or a negative value such as
        /// -1 is kept unchanged.
        /// </summary>
        private int _capacity;
        public HostInventoryFull(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, int capacity) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _capacity = capacity;
        }
        /// <summary>
        /// The setter overwrites the stored number directly, so later readers see the last value
        /// set.
        /// </summary>
        public int Capacity
        {
            get
            {
                return _capacity;
            }
            
            set
            {
                _capacity = value;
            }
        }
    }
}

/*
 * Defines a MigrationFault subtype that adds one string, Device, to the twelve common fault
 * arguments. The constructor forwards the twelve to MigrationFault and stores the string.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class IncompatibleDefaultDevice : MigrationFault
    {
        /// <summary>
        /// Held as a plain string exactly as passed, so null or empty values are kept.
        /// </summary>
        private string _device;
        public IncompatibleDefaultDevice(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, string device) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _device = device;
        }
        /// <summary>
        /// The setter replaces the stored string with no validation. Readers always get the last
        /// value assigned, whether from the constructor or from this setter.
        /// </summary>
        public string Device
        {
            get
            {
                return _device;
            }
            
            set
            {
                _device = value;
            }
        }
    }
}

/*
 * Defines a VimFault subtype that carries a list of MethodFault values beside the twelve common
 * fault arguments. Its constructor forwards those twelve unchanged to VimFault.
 */
using System;
using System.Collections.Generic;
using ErrorCategory = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.ErrorCategory;
using VimExceptionSeverity = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.VimExceptionSeverity;
using MethodFault = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.MethodFault;
using LocalizableMessage = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException.LocalizableMessage;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class GenericDrsFault : VimFault
    {
        /// <summary>
        /// Holds the list reference as supplied, not a copy, so the caller and this object share
        /// one list and changes made through either are seen by both.
        /// </summary>
        private List<MethodFault> _hostFaults;
        /// <summary>
        /// hostFaults is the only extra parameter and may be null, since no check is made before it
        /// is stored.
        /// </summary>
        public GenericDrsFault(string errorId, ErrorCategory errorCategory, string message, VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, MethodFault faultCause, List<LocalizableMessage> faultMessage, List<MethodFault> hostFaults) 
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _hostFaults = hostFaults;
        }
        /// <summary>
        /// The setter can replace the list after construction, including with null.
        /// </summary>
        public List<MethodFault> HostFaults
        {
            get
            {
                return _hostFaults;
            }
            
            set
            {
                _hostFaults = value;
            }
        }
    }
}

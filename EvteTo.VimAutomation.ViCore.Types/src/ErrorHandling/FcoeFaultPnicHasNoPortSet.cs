/*
 * Defines an FCoE fault exception that adds a NIC device string. It derives from FcoeFault, so
 * code that handles that type also handles this one. The twelve shared arguments go to the base
 * constructor unchanged.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// An FCoE fault that adds the NIC device string, stored unchecked and settable after
    /// construction.
    /// </summary>
    public class FcoeFaultPnicHasNoPortSet : FcoeFault
    {
        private string _nicDevice;

        // Constructors
        public FcoeFaultPnicHasNoPortSet(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string nicDevice ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // Set after the base constructor returns; a null or empty device is kept as given.
            _nicDevice = nicDevice;
        }

        public string NicDevice
        {
            get { return _nicDevice; }
            // Changing NicDevice later does not update the message supplied at construction, so
            // the two may disagree.
            set { _nicDevice = value; }
        }

    }

}

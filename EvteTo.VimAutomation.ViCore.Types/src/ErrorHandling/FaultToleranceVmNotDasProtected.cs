/*
 * Defines a fault exception that names one virtual machine by two strings, Vm and VmName, on top
 * of the shared VimFault data. The twelve common arguments pass through to the base constructor,
 * and then the two strings are stored.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    /// <summary>
    /// Unlike the Vm and VmName pair in similar faults, the constructor here takes vm before
    /// vmName, so positional callers must follow this order.
    /// </summary>
    public class FaultToleranceVmNotDasProtected : VimFault
    {
        private string _vm;
        private string _vmName;

        // Constructors
        public FaultToleranceVmNotDasProtected(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string vm, string vmName ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // Neither value is checked for null or empty, and nothing ties one to the other.
            _vm = vm;
            _vmName = vmName;
        }

        public string Vm
        {
            get { return _vm; }
            // Each setter updates only its own field, so after a change Vm and VmName may no
            // longer describe the same machine.
            set { _vm = value; }
        }

        public string VmName
        {
            get { return _vmName; }
            set { _vmName = value; }
        }

    }

}

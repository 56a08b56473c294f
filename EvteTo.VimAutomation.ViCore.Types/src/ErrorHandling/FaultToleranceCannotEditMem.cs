/*
 * Extends VmConfigFault with two strings, vmName and vm. The constructor sets them once after the
 * twelve shared fault arguments go to the VmConfigFault constructor, and the read-write VmName and
 * Vm properties expose them.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FaultToleranceCannotEditMem : VmConfigFault
    {
        private string _vmName;
        private string _vm;

        // Constructors
        public FaultToleranceCannotEditMem(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string vmName, string vm ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // Neither string is checked or trimmed, so null, empty or mismatched values pass
            // straight into the fields and later out through the properties.
            _vmName = vmName;
            _vm = vm;
        }

        public string VmName
        {
            get { return _vmName; }
            set { _vmName = value; }
        }

        public string Vm
        {
            get { return _vm; }
            set { _vm = value; }
        }

    }

}

/*
 * Extends RuntimeFault with three strings: vmName, vm and alreadyLockedVm. The constructor hands
 * the twelve shared fault arguments to RuntimeFault and then stores the three strings. VmName, Vm
 * and AlreadyLockedVm expose them for reading and replacement.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class FailToLockFaultToleranceVMs : RuntimeFault
    {
        private string _vmName;
        private string _vm;
        private string _alreadyLockedVm;

        // Constructors
        public FailToLockFaultToleranceVMs(string errorId, VimException.ErrorCategory errorCategory, string message, VimException.VimExceptionSeverity severity, object targetObject, Exception innerException, string recommendedAction, string connectionId, string dynamicType, List<object> dynamicPropertyInternal, VimException.MethodFault faultCause, List<VimException.LocalizableMessage> faultMessage, string vmName, string vm, string alreadyLockedVm ) 
            : base(errorId,errorCategory,message,severity,targetObject,innerException,recommendedAction,connectionId,dynamicType,dynamicPropertyInternal,faultCause,faultMessage)
        {
            // Values are stored exactly as passed; nothing here relates Vm to AlreadyLockedVm or
            // requires them to differ, so both may be equal, empty or null.
            _vmName = vmName;
            _vm = vm;
            _alreadyLockedVm = alreadyLockedVm;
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

        public string AlreadyLockedVm
        {
            get { return _alreadyLockedVm; }
            set { _alreadyLockedVm = value; }
        }

    }

}

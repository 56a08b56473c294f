/*
 * Represents a Timedout fault with two strings and an Int32 attached. Timedout itself adds
 * nothing, so the twelve shared arguments pass through it to VimFault. This constructor then
 * stores vm, vmName and timeout, which the Vm, VmName and Timeout properties read and overwrite.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PowerOnFtSecondaryTimedout : Timedout
    {
        private string _vm;
        private string _vmName;
        /// <summary>
        /// Any Int32 is stored, including zero and negative values, and no unit or range is
        /// enforced here.
        /// </summary>
        private Int32 _timeout;

        public PowerOnFtSecondaryTimedout(
            string errorId,
            VimException.ErrorCategory errorCategory,
            string message,
            VimException.VimExceptionSeverity severity,
            object targetObject,
            Exception innerException,
            string recommendedAction,
            string connectionId,
            string dynamicType,
            List<object> dynamicPropertyInternal,
            VimException.MethodFault faultCause,
            List<VimException.LocalizableMessage> faultMessage,
            string vm,
            string vmName,
            Int32 timeout
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _vm = vm;
            _vmName = vmName;
            _timeout = timeout;
        }

        public string Vm
        {
            get { return _vm; }
            set { _vm = value; }
        }

        public string VmName
        {
            get { return _vmName; }
            set { _vmName = value; }
        }

        /// <summary>
        /// Changing Timeout only replaces the stored number, and nothing else in the fault reacts
        /// to it.
        /// </summary>
        public Int32 Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
    }
}

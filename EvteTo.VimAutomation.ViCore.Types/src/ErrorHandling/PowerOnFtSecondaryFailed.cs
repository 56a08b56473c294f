/*
 * Describes a VmFaultToleranceIssue fault that carries five extra values: two strings, an untyped
 * object, a list of MethodFault items and one MethodFault. The constructor gives the twelve shared
 * arguments to VmFaultToleranceIssue, then assigns the five extras to private fields. Each field
 * is exposed by a read-write property with the same name in Pascal case.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
    public class PowerOnFtSecondaryFailed : VmFaultToleranceIssue
    {
        private string _vm;
        private string _vmName;
        /// <summary>
        /// Typed as object, so whoever reads it must cast it. This class never looks at its
        /// contents.
        /// </summary>
        private object _hostSelectionByInternal;
        /// <summary>
        /// A list of MethodFault values kept apart from _rootCause. The class keeps no link between
        /// the two, so RootCause is never computed from this list.
        /// </summary>
        private List<VimException.MethodFault> _hostErrors;
        private VimException.MethodFault _rootCause;

        /// <summary>
        /// The five extra arguments must follow the twelve shared ones in this order: vm, vmName,
        /// hostSelectionByInternal, hostErrors, rootCause. The two strings are easy to swap without
        /// a compile error.
        /// </summary>
        public PowerOnFtSecondaryFailed(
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
            object hostSelectionByInternal,
            List<VimException.MethodFault> hostErrors,
            VimException.MethodFault rootCause
            )
            : base(errorId, errorCategory, message, severity, targetObject, innerException, recommendedAction, connectionId, dynamicType, dynamicPropertyInternal, faultCause, faultMessage)
        {
            _vm = vm;
            _vmName = vmName;
            _hostSelectionByInternal = hostSelectionByInternal;
            _hostErrors = hostErrors;
            // All five are assigned only after the base constructor returns. Nulls are stored as
            // given.
            _rootCause = rootCause;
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

        public object HostSelectionByInternal 
        {
            get { return _hostSelectionByInternal; }
            set { _hostSelectionByInternal = value; }
        }

        public List<VimException.MethodFault> HostErrors
        {
            get { return _hostErrors; }
            set { _hostErrors = value; }
        }

        public VimException.MethodFault RootCause
        {
            get { return _rootCause; }
            set { _rootCause = value; }
        }
    }
}

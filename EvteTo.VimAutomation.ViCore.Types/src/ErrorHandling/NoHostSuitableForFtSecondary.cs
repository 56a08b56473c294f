/*
 * Adds a vm string and a vmName string to VmFaultToleranceIssue. The twelve shared fault arguments
 * go to the base, and both strings are held in local fields behind separate read-write properties.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
	using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;

	public class NoHostSuitableForFtSecondary : VmFaultToleranceIssue
    {
		public NoHostSuitableForFtSecondary (
			string errorId, 
			VimException.ErrorCategory errorCategory, 
			string message, 
			VimException.VimExceptionSeverity severity, 
			Object targetObject, 
			Exception innerException, 
			string recommendedAction, 
			string connectionId, 
			string dynamicType, 
			List<Object> dynamicPropertyInternal,
			VimException.MethodFault faultCause, 
			List<VimException.LocalizableMessage> faultMessage, 
			string vm, 
			string vmName) : base(errorId, 
				errorCategory, 
				message, 
				severity, 
				targetObject,
				innerException,
				recommendedAction, 
				connectionId,
				dynamicType,
				dynamicPropertyInternal,
				faultCause,
				faultMessage)
        {
			// Both strings are stored as passed. Nothing links or validates the two, and either
			// may be null.
			_vm = vm;
			_vmName = vmName;
        }

        private string _vm;
        public string Vm
        {
			get
			{
				return _vm;
			}
			set
			{
				_vm = value;
			}
        }
        /// <summary>
        /// Backing field for VmName; changing it through the setter leaves Vm untouched.
        /// </summary>
        private string _vmName;
        public string VmName
        {
			get
			{
				return _vmName;
			}
			set
			{
				_vmName = value;
			}
        }
    }
}

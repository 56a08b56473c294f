/*
 * Has the same shape as NoCompatibleHardAffinityHost: a VmConfigFault with a vmName string kept
 * locally behind a read-write property. The twelve shared fault arguments go to the base
 * constructor.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
	using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;

	public class NoCompatibleSoftAffinityHost : VmConfigFault
    {
		public NoCompatibleSoftAffinityHost (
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
			// Not forwarded to the base, so VmName is the only place this value is kept; null is
			// stored as passed.
			_vmName = vmName;
        }

        /// <summary>
        /// Backing field for VmName, which the setter can replace.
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

/*
 * Extends VmConfigFault with a vmName string. The base receives the twelve shared fault arguments,
 * and vmName is kept in a local field that a read-write VmName property exposes.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoCompatibleHardAffinityHost : VmConfigFault
    {
		public NoCompatibleHardAffinityHost (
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
			// The vmName argument is not forwarded to the base, so this field is its only store;
			// null is accepted.
			_vmName = vmName;
        }

        /// <summary>
        /// The setter allows the name to be replaced after construction.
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

/*
 * Subclasses NoCompatibleHost without adding state. Its constructor forwards fourteen arguments,
 * the twelve shared fault values plus the host and error lists, so Host and Error come from
 * NoCompatibleHost.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;
	using EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling;

	public class NoCompatibleHostWithAccessToDevice : NoCompatibleHost
    {
		/// <summary>
		/// The host and error lists are passed as the same references the caller supplied, so later
		/// changes by the caller show through Host and Error.
		/// </summary>
		public NoCompatibleHostWithAccessToDevice (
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
			List<string> host, 
			List<VimException.MethodFault> error) : base(errorId, 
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
				faultMessage,
				host,
				error)
        {}
    }
}

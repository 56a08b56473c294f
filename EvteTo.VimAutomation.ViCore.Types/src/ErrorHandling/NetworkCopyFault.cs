/*
 * Specialises FileFault without adding state. The constructor forwards the twelve shared fault
 * arguments plus the file string to the base, so the file value is kept and exposed wherever
 * FileFault keeps it.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NetworkCopyFault : FileFault
    {
		/// <summary>
		/// The file argument is the thirteenth and must stay last to match the base call.
		/// </summary>
		public NetworkCopyFault (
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
			string file) : base(errorId, 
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
				file)
        {}
    }
}

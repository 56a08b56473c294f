/*
 * Declares a SnapshotFault subtype with no fields of its own. Its sole member, the constructor,
 * passes all twelve fault arguments to the base unchanged, so catching code can tell it apart only
 * by type.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class MultipleSnapshotsNotSupported : SnapshotFault
    {
		/// <summary>
		/// Argument order must match the base signature exactly, because every parameter is
		/// forwarded by position.
		/// </summary>
		public MultipleSnapshotsNotSupported (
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
			List<VimException.LocalizableMessage> faultMessage) : base(errorId, 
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
        {}
    }
}

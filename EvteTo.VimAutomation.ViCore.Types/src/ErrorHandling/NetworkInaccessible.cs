/*
 * Defines a NasConfigFault subtype that stores nothing locally. Every constructor argument,
 * including name, goes straight to the base constructor in the same order.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NetworkInaccessible : NasConfigFault
    {
		/// <summary>
		/// All thirteen parameters are forwarded by position, so reordering them here needs the
		/// same change in the base call.
		/// </summary>
		public NetworkInaccessible (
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
			string name) : base(errorId, 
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
				name)
        {}
    }
}

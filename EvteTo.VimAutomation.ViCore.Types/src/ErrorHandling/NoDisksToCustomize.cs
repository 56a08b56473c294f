/*
 * Declares a CustomizationFault subtype without fields. Its constructor forwards the twelve shared
 * fault arguments in order, so it behaves exactly like its base apart from its runtime type.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoDisksToCustomize : CustomizationFault
    {
		/// <summary>
		/// Arguments pass through unchecked, and reordering the parameters needs the same change in
		/// the base call.
		/// </summary>
		public NoDisksToCustomize (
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

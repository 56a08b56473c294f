/*
 * Declares a NotEnoughLicenses subtype without extra state. The constructor forwards its twelve
 * arguments to the base unchanged, so everything it exposes comes from the base chain.
 */
namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	using System;
	using System.Collections.Generic;

	using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

	public class NoLicenseServerConfigured : NotEnoughLicenses
    {
		/// <summary>
		/// Takes only the twelve shared fault arguments, and passes no license-specific value to
		/// the base.
		/// </summary>
		public NoLicenseServerConfigured (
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

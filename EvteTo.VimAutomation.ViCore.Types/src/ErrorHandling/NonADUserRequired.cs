/*
 * Defines a fault type derived from ActiveDirectoryFault with no fields of its own; its
 * constructor has the same shape as NoPermissionOnAD and passes thirteen arguments to the base.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NonADUserRequired :
		ActiveDirectoryFault
	{ 
		/// <summary>
		/// errorCode is Int32?, so null is accepted and forwarded unchanged along with the twelve
		/// shared arguments.
		/// </summary>
		public NonADUserRequired(
			String errorId, 
			VimException.ErrorCategory errorCategory, 
			String message, 
			VimException.VimExceptionSeverity severity, 
			Object targetObject, 
			Exception innerException, 
			String recommendedAction, 
			String connectionId, 
			String dynamicType, 
			List<Object> dynamicPropertyInternal, 
			VimException.MethodFault faultCause, 
			List<VimException.LocalizableMessage> faultMessage, 
			Int32? errorCode) : 
		base(
			errorId, 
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
			errorCode)
		{
		}
	}
}

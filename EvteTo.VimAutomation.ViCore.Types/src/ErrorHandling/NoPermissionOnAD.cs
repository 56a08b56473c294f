/*
 * Defines a fault type derived from ActiveDirectoryFault with no fields of its own. Its
 * constructor takes the twelve shared arguments plus a nullable error code and passes all thirteen
 * on to ActiveDirectoryFault in the same order.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NoPermissionOnAD :
		ActiveDirectoryFault
	{ 
		/// <summary>
		/// errorCode is Int32?, so null is a valid argument and goes through unchanged.
		/// </summary>
		public NoPermissionOnAD(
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

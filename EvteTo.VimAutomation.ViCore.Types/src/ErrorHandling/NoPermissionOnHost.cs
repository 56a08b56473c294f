/*
 * Defines a fault type derived from HostConnectFault that adds no state; its constructor passes
 * all twelve shared arguments to HostConnectFault in the same order.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NoPermissionOnHost :
		HostConnectFault
	{ 
		/// <summary>
		/// Nothing is checked or stored here, so null for any reference argument is passed through
		/// unchanged.
		/// </summary>
		public NoPermissionOnHost(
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
			List<VimException.LocalizableMessage> faultMessage) : 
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
			faultMessage)
		{
		}
	}
}

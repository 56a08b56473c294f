/*
 * Defines a fault type derived from DeviceNotSupported that adds no state. The constructor takes
 * the twelve shared arguments plus device and reason and hands all fourteen to DeviceNotSupported
 * in order.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NonPersistentDisksNotSupported :
		DeviceNotSupported
	{ 
		/// <summary>
		/// device comes before reason; both are strings, so the compiler will not catch them
		/// swapped at a call site.
		/// </summary>
		public NonPersistentDisksNotSupported(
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
			String device, 
			String reason) : 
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
			device, 
			reason)
		{
		}
	}
}

/*
 * Defines a fault type derived from VimFault whose constructor, unlike the other types in this
 * set, gives defaults for everything after message.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NotFound :
		VimFault
	{ 
		/// <summary>
		/// With these defaults, new NotFound(id, category, msg) reaches VimFault with severity
		/// Error and every other argument null.
		/// </summary>
		public NotFound(
			String errorId, 
			VimException.ErrorCategory errorCategory, 
			String message, 
			VimException.VimExceptionSeverity severity = VimException.VimExceptionSeverity.Error, 
			Object targetObject = null, 
			Exception innerException = null, 
			String recommendedAction = null, 
			String connectionId = null, 
			String dynamicType = null, 
			List<Object> dynamicPropertyInternal = null, 
			VimException.MethodFault faultCause = null, 
			List<VimException.LocalizableMessage> faultMessage = null) : 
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

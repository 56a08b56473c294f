/*
 * Defines a fault type derived from HostPowerOpFailed that adds no state of its own; its single
 * constructor passes all twelve arguments straight to the base constructor in the same order.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NoPeerHostFound :
		HostPowerOpFailed
	{ 
		/// <summary>
		/// Nothing is stored or checked here; each argument reaches HostPowerOpFailed unchanged.
		/// </summary>
		public NoPeerHostFound(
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

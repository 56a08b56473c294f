/*
 * Defines a fault type derived from VAppPropertyFault with no state of its own. Its constructor
 * takes the twelve shared arguments plus five strings, id, category, label, type and value, and
 * passes all seventeen to VAppPropertyFault in that order.
 */
using System;
using System.Collections.Generic;
using VimException = EvteTo.VimAutomation.Sdk.Types.V1.ErrorHandling.VimException;

namespace EvteTo.VimAutomation.ViCore.Types.V1.ErrorHandling
{
	public class NoVcManagedIpConfigured :
		VAppPropertyFault
	{ 
		/// <summary>
		/// The five trailing strings are positional, so swapping two of them at a call site
		/// compiles silently and hands them to the wrong base parameters.
		/// </summary>
		public NoVcManagedIpConfigured(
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
			String id, 
			String category, 
			String label, 
			String type, 
			String value) : 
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
			id, 
			category, 
			label, 
			type, 
			value)
		{
		}
	}
}
